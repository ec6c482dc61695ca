using System;

/// <summary>
/// The IP lookup's answer. Field names are the lookup's JSON keys; "as" is the network, and
/// CountryModel takes a set value as the sign that the lookup has been made.
/// </summary>
[Serializable]
public struct GeoJson
{
    public string @as;
    public string countryCode;
    public string country;
    public string continent;
}

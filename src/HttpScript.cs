using System;
using System.Net.Http;

/// <summary>
/// Blocking HTTP GET for the settings and the IP lookup, which read the answer right away. A
/// failed request gives an empty string, which the callers treat as no answer.
/// </summary>
public class HttpScript
{
    public static readonly HttpScript Instance = new HttpScript();

    static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    public string Get(string url)
    {
        try
        {
            return client.GetStringAsync(url).GetAwaiter().GetResult();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}

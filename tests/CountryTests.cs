/*
 * Checks the country found by the launch-time IP lookup and how the two ad networks' country
 * filter lists are matched against it. Each test launches a new process through Host.Launch,
 * online or offline, then reads CountryModel.countryDetail and calls the filter methods on
 * PhoenixAds.Instance. Some tests first replace the filter lists, which are static fields of
 * PhoenixAdsModel.
 */
using System.Collections.Generic;
using AlneZo;
using Xunit;

/// <summary>J2: the country from the IP lookup and the ad networks' country filters.</summary>
public class CountryTests
{
    [Fact]
    public void OnlineLookupGivesTheCountryAndTheFiltersMatchIt()
    {
        Host.Launch(online: true);

        // Only an online launch fills the detail, with the code, the country name and the
        // continent.
        Assert.Equal("IN", CountryModel.countryDetail.countryCode);
        Assert.Equal("India", CountryModel.countryDetail.country);
        Assert.Equal("Asia", CountryModel.countryDetail.continent);
        // The stand-in's settings list "US,asia" for Google and "Europe" for Facebook.
        Assert.True(PhoenixAds.Instance.GoogleFilterCountry());
        // "Europe" matches none of code, name or continent, so the Facebook filter fails.
        Assert.False(PhoenixAds.Instance.FacebookFilterCountry());
        // The lookup by code ignores case, since lower-case "us" still finds its name.
        Assert.Equal("United States", CountryModel.GetCountryNameByCountryCode("us"));
    }

    [Fact]
    public void FiltersMatchTheCodeOrTheNameInAnyCase()
    {
        Host.Launch(online: true);

        // The filter reads the static list when it is called, so replacing it after launch is
        // enough.
        PhoenixAdsModel.Facebook_Filter_Country = new List<string> { "in" };
        Assert.True(PhoenixAds.Instance.FacebookFilterCountry());
        PhoenixAdsModel.Facebook_Filter_Country = new List<string> { "INDIA" };
        Assert.True(PhoenixAds.Instance.FacebookFilterCountry());
        PhoenixAdsModel.Facebook_Filter_Country = new List<string> { "Japan", "Europe" };
        // A list matches if any entry equals the code or the name, whatever its case; with neither
        // present it fails.
        Assert.False(PhoenixAds.Instance.FacebookFilterCountry());
    }

    [Fact]
    public void OfflineThereIsNoLookupAndNoFilterMatches()
    {
        Host.Launch();

        // Offline no lookup runs, so the code stays null and no entry can match, even ones that
        // would match online.
        Assert.Null(CountryModel.countryDetail.countryCode);
        PhoenixAdsModel.Google_Filter_Country = new List<string> { "IN", "Asia", "" };
        Assert.False(PhoenixAds.Instance.GoogleFilterCountry());
        // The country list itself is the decrypted resource.
        Assert.Equal("Japan", CountryModel.GetCountryNameByCountryCode("JP"));
    }
}

/*
 * Contract with a single call that initializes the ads client from an app ID.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

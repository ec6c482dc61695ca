/*
 * Native ad kinds, with a single member, CustomTemplate, valued zero.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType : int
    {
        CustomTemplate = 0,
    }
}

/*
 * Loads and shows Audience Network banner and interstitial ads from one scene object, reachable
 * through the static Instance that Awake sets. ShowBanner disposes any earlier banner and builds a
 * new one from PhoenixAdsModel.Facebook_BannerId. The banner is shown only when its load callback
 * fires, and it is retried later through Invoke after a failure or while offline. Interstitials go
 * through a request, load, show, close cycle guarded by the static isInterstrialLoaded and
 * IsInterstitialRequesting flags, and each close requests the next ad. Clicks and closes go to
 * AlneZo.PhoenixAds through AdsClick and AdsClose, which gate that on MarketingScript state and a
 * stored interstitial count.
 */
using System;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FacebookAdsScript : MonoBehaviour
{
  internal static bool IsFbTesting, Isalternative;
  internal static bool IsFbPriority = true;
  internal static string FbbannerId = string.Empty;
  internal static string FbInterstrialId = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";

  public static FacebookAdsScript Instance;
  private InterstitialAd interstitialAd;
  public static bool isInterstrialLoaded;
  private static bool IsInterstitialRequesting;

  public GameObject BannerAdsGameObject;
  private AdView bannerAd;
  public static AdPosition bannerPosition;

  void Awake ()
  {
    Instance = this;
  }

  public void ShowBanner ()
  {
    if (Application.internetReachability == NetworkReachability.NotReachable) {
      // Invoke looks the method up by name, so renaming ShowBanner would silently stop this retry,
      // which repeats every 120 seconds while offline.
      Invoke ("ShowBanner", 120f);
      return;
    }
    // Disposing first keeps a single live banner view when ShowBanner runs again, whether called
    // directly or by a retry.
    DestroyBannerAd ();
    bannerAd = new AdView (PhoenixAdsModel.Facebook_BannerId, AdSize.BANNER_HEIGHT_50);
    bannerAd.Register (BannerAdsGameObject);
    bannerAd.AdViewDidLoad = delegate() {
      BannerLoad ();
    };
    bannerAd.AdViewDidFailWithError = delegate(string error) {
      BannerLoadFailed ();
    };
    bannerAd.AdViewWillLogImpression = delegate() {
      BannerLogImpression ();
    };
    bannerAd.AdViewDidClick = delegate() {
      BannerClick ();
    };
    bannerAd.AdViewDidFinishClick = delegate() {
      BannerFinishClick ();
    };
    bannerAd.LoadAd ();
  }

  public void DestroyBannerAd ()
  {
    try {
      if (bannerAd != null)
        bannerAd.Dispose ();
    } catch {
    }
  }

  public void BannerLoad ()
  {
    // The static bannerPosition is read only when the load completes.
    bannerAd.Show (bannerPosition);
  }

  public void BannerLoadFailed ()
  {
    // Each failure schedules one new attempt after 60 seconds, and that attempt disposes the
    // failed view first.
    Invoke ("ShowBanner", 60f);
  }

  public void BannerLogImpression ()
  {
  }

  public void BannerClick ()
  {
    AdsClick ();
  }

  public void BannerFinishClick ()
  {
  }

  public void RequestInterstitial ()
  {
    if (Application.internetReachability == NetworkReachability.NotReachable)
      return;
    // A loaded ad or a request in flight turns repeated calls into no-ops, so requests cannot
    // stack.
    if (isInterstrialLoaded)
      return;
    if (IsInterstitialRequesting)
      return;
    if (interstitialAd != null)
      interstitialAd.Dispose ();
    interstitialAd = new InterstitialAd (PhoenixAdsModel.Facebook_InterstrialId);
    interstitialAd.Register (gameObject);
    interstitialAd.InterstitialAdDidLoad = delegate() {
      IsInterstitialRequesting = false;
      isInterstrialLoaded = true;
    };
    interstitialAd.InterstitialAdDidFailWithError = delegate(string error) {
      IsInterstitialRequesting = false;
      // A failure clears both flags and schedules nothing, so the next RequestInterstitial call
      // starts a fresh request.
      isInterstrialLoaded = false;
      Debug.LogWarning ("Fb Error : " + error);
    };
    interstitialAd.InterstitialAdWillLogImpression = delegate() {
    };
    interstitialAd.InterstitialAdDidClick = delegate() {
      InterstrialClick ();
    };
    interstitialAd.InterstitialAdDidClose = delegate() {
      InterstrialClose ();
    };
    interstitialAd.LoadAd ();
    IsInterstitialRequesting = true;
  }

  public void InterstrialClick ()
  {
    // Clearing the flag on click stops ShowInterstitial from showing the same ad object again.
    isInterstrialLoaded = false;
    AdsClick ();
  }

  public void InterstrialClose ()
  {
    isInterstrialLoaded = false;
    // The next ad is requested before the close is forwarded, while isInterstrialLoaded is already
    // false so the guard lets the request through.
    RequestInterstitial ();
    AdsClose ();
  }

  public void ShowInterstitial ()
  {
    if (isInterstrialLoaded) {       
      interstitialAd.Show ();
      // Clearing the flag right after Show makes a second ShowInterstitial before the close do
      // nothing.
      isInterstrialLoaded = false;
    }
  }

  private void AdsClick ()
  {
    // When this condition fails, the click is forwarded unconditionally. When it holds, timestamps
    // are recorded first and the click is forwarded only if the stored count rule below passes.
    if (MarketingScript.checkClickPackageAppIsPresent () && MarketingScript.TodayTaskAvailable) {
      // ImpressionUTC is written as DateTime.Now ticks minus 50 seconds, and
      // AppLandingImpressionUTC as the current ticks.
      MarketingScript.ImpressionUTC = DateTime.Now.AddSeconds (-50).Ticks.ToString ();
      MarketingScript.AppLandingImpressionUTC = DateTime.Now.Ticks.ToString ();
      MarketingScript.CheckImpressionCompleted ();

      // An empty stored count forwards nothing. A count of "0" forwards only when the value under
      // KMTodayAPI equals today as dd-MM-yyyy. Any other count must reach MarketInterCount + 1:
      // with MarketInterCount "3", a count of "4" forwards and "3" does not. Non-numeric text
      // makes Convert.ToInt32 throw.
      string interstitialCount = DatabaseScript.GetDataWithoutKey (MarketingScript.KInterstitialCount);
      if (interstitialCount != string.Empty) {
        if (interstitialCount == "0") {
          interstitialCount = DatabaseScript.GetDataWithoutKey (MarketingScript.KMTodayAPI);
          if (interstitialCount == DateTime.Now.ToString ("dd-MM-yyyy")) {
            AlneZo.PhoenixAds.Instance.InterstitialAdsClick ();
          }
        } else {
          if (Convert.ToInt32 (interstitialCount) >= Convert.ToUInt32 (MarketingScript.MarketInterCount) + 1)
            AlneZo.PhoenixAds.Instance.InterstitialAdsClick ();
        }
      }
    } else {
      AlneZo.PhoenixAds.Instance.InterstitialAdsClick ();
    }
  }

  private void AdsClose ()
  {
    // While the adblock panel is active, the close is not forwarded and ImpressionShow is not
    // called.
    if (PhoenixAdblockActivated.Instance.PhoenixAdblockPanel.activeSelf)
      return;
    if (MarketingScript.checkClickPackageAppIsPresent () && MarketingScript.TodayTaskAvailable) {
      MarketingScript.ImpressionShow ();

      string interstitialCount = DatabaseScript.GetDataWithoutKey (MarketingScript.KInterstitialCount);
      if (interstitialCount != string.Empty) {
        if (interstitialCount == "0") {
          interstitialCount = DatabaseScript.GetDataWithoutKey (MarketingScript.KMTodayAPI);
          if (interstitialCount == DateTime.Now.ToString ("dd-MM-yyyy")) {
            AlneZo.PhoenixAds.Instance.InterstitialAdsClose ();
          }
        } else {
          if (Convert.ToInt32 (interstitialCount) >= Convert.ToUInt32 (MarketingScript.MarketInterCount) + 1)
            AlneZo.PhoenixAds.Instance.InterstitialAdsClose ();
        }
      }
    } else {
      AlneZo.PhoenixAds.Instance.InterstitialAdsClose ();
    }
  }
}

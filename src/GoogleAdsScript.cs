/*
 * Shows AdMob banner and interstitial ads mostly through static state, and the instance is what
 * gives Update a per-frame call. Ad IDs come from AlneZo.PhoenixAds.CurrentAdsId, and
 * CreateAdRequest adds test devices and targeting only in PhoenixAds test mode. The SDK event
 * handlers only set static flags, and Update reads them on the next frame and forwards clicks and
 * closes to PhoenixAds, so that forwarding runs inside Unity's Update instead of inside the SDK
 * callback. Interstitials use the same guarded request, load, show, close cycle as the Facebook
 * script, and a close requests the next ad.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleAdsScript : MonoBehaviour
{
  public static GoogleAdsScript Instance;

  public static BannerView bannerView;
  public static AdPosition bannerPosition;
  public static InterstitialAd interstitial;
  private static bool isAdMobInterstitialClosed = false;
  public static bool isAdMobInterstitialClick = false;
  public static bool IsInterstitialLoad;
  private static bool IsInterstitialRequesting;

  void Awake ()
  {
    Instance = this;
  }

  public static AdRequest CreateAdRequest ()
  {
    // Test mode adds test devices, a keyword, demographic targeting and an extra. Otherwise the
    // request is built with nothing added.
    if (AlneZo.PhoenixAds.Instance.IsTest)
      return new AdRequest.Builder ()
        .AddTestDevice (AdRequest.TestDeviceSimulator)
          .AddTestDevice ("0123456789ABCDEF0123456789ABCDEF")
        .AddKeyword ("game")
        .SetGender (Gender.Male)
        .SetBirthday (new DateTime (1985, 1, 1))
        .TagForChildDirectedTreatment (false)
        .AddExtra ("color_bg", "9B30FF")
        .Build ();
    else
      return new AdRequest.Builder ().Build ();
  }

  void Update ()
  {
    // A click is forwarded only when the closed flag is also set, and it uses the same stored
    // count rule as the Facebook AdsClick.
    if (isAdMobInterstitialClick) {
      if (isAdMobInterstitialClosed) {
        if (PhoenixAdblock.Instance.PhoenixAdblockPanel.activeSelf == true) {
          PhoenixAdblock.Instance.PhoenixAdblockPanel.SetActive (false);
        }
        // Clearing closed here keeps the close block below from running in the same frame. So
        // HandleAdClosed, which sets both flags, forwards only InterstitialAdsClick.
        // HandleInterstitialClosed, which sets only closed, leads to ImpressionShow and
        // InterstitialAdsClose.
        isAdMobInterstitialClosed = false;
        if (MarketingScript.checkClickPackageAppIsPresent () && MarketingScript.TodayTaskAvailable) {
          string interstitialCount = DatabaseScript.GetDataWithoutKey (MarketingScript.KInterstitialCount);
          if (interstitialCount != string.Empty) {
            if (interstitialCount == "0") {
              interstitialCount = DatabaseScript.GetDataWithoutKey (MarketingScript.KMTodayAPI);
              if (interstitialCount == DateTime.Now.ToString ("dd-MM-yyyy")) {
                AlneZo.PhoenixAds.Instance.InterstitialAdsClick ();
              }
            } else {
              // A stored count must reach MarketInterCount + 1. For example, with MarketInterCount
              // "2" a count of "3" forwards.
              if (Convert.ToInt32 (interstitialCount) >= Convert.ToUInt32 (MarketingScript.MarketInterCount) + 1)
                AlneZo.PhoenixAds.Instance.InterstitialAdsClick ();
            }
          }
        } else {
          AlneZo.PhoenixAds.Instance.InterstitialAdsClick ();
        }
      }
      // The click flag is cleared even when closed was not set, so a click that arrives without a
      // close is dropped.
      isAdMobInterstitialClick = false;
    }
    // The same count rule decides whether InterstitialAdsClose is forwarded, after ImpressionShow
    // when the marketing condition holds.
    if (isAdMobInterstitialClosed) {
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
      isAdMobInterstitialClosed = false;
    }
  }

  public static void RequestInterstitial ()
  {
    if (Application.internetReachability == NetworkReachability.NotReachable)
      return;
    // A loaded ad or a request in flight makes this a no-op, so several callers cannot stack
    // requests.
    if (IsInterstitialLoad)
      return;
    if (IsInterstitialRequesting)
      return;
    if (interstitial != null)
      interstitial.Destroy ();
    interstitial = new InterstitialAd (AlneZo.PhoenixAds.Instance.CurrentAdsId (AlneZo.PhoenixAds.AdsType.Interstitial));
    // Called when an ad request has successfully loaded.
    interstitial.OnAdLoaded += HandleInterstitialLoaded;
    // Called when an ad request failed to load.
    interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
    // Called when an ad is shown.
    interstitial.OnAdOpening += HandleInterstitialOpened;
    // Called when the ad is closed.
    interstitial.OnAdClosed += HandleInterstitialClosed;
    // Called when the ad click caused the user to leave the application.
    interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
    // Load the interstitial ad with our request.
    interstitial.LoadAd (CreateAdRequest ());
    IsInterstitialRequesting = true;
  }

  public static void ShowInterstitialAds ()
  {
    // Both the local flag and the SDK's IsLoaded must be true. IsInterstitialLoad stays set until
    // HandleInterstitialClosed clears it.
    if (IsInterstitialLoad) {              
      if (interstitial != null) {
        if (interstitial.IsLoaded ()) {
          interstitial.Show ();
        }
      }
    }
  }

  public static void DestroyBannerAd ()
  {
    if (bannerView != null)
      bannerView.Destroy ();
  }

  public void ShowBanner ()
  {
    // Banners wait for PlayerManagment.IsAPILoad. Unlike the Facebook script, nothing here
    // schedules a retry when offline.
    if (!PlayerManagment.IsAPILoad)
      return;

    if (Application.internetReachability == NetworkReachability.NotReachable)
      return;
    if (bannerView != null)
      bannerView.Destroy ();
    // The position is fixed when the view is built, so a later change to bannerPosition applies
    // only to the next ShowBanner.
    bannerView = new BannerView (AlneZo.PhoenixAds.Instance.CurrentAdsId (AlneZo.PhoenixAds.AdsType.Banner), AdSize.Banner, bannerPosition);
    // Called when an ad request has successfully loaded.
    bannerView.OnAdLoaded += HandleAdLoaded;
    // Called when an ad request failed to load.
    bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
    // Called when an ad is clicked.
    bannerView.OnAdOpening += HandleAdOpened;
    // Called when the user returned from the app after an ad click.
    bannerView.OnAdClosed += HandleAdClosed;
    // Called when the ad click caused the user to leave the application.
    bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
    bannerView.LoadAd (CreateAdRequest ());
  }

  public static void HandleAdLoaded (object sender, EventArgs args)
  {
    // The handler reads the static bannerView, so it shows whichever banner was built last.
    bannerView.Show ();
  }

  public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
  {
  }

  public static void HandleAdOpened (object sender, EventArgs args)
  {
  }

  public static void HandleAdClosed (object sender, EventArgs args)
  {
    // Banner close and leave-application events set both flags, which makes Update forward
    // InterstitialAdsClick.
    isAdMobInterstitialClosed = true;
    isAdMobInterstitialClick = true;
  }

  public static void HandleAdLeftApplication (object sender, EventArgs args)
  {
    isAdMobInterstitialClosed = true;
    isAdMobInterstitialClick = true;
  }

  public static void HandleInterstitialLoaded (object sender, EventArgs args)
  {
    IsInterstitialLoad = true;
    IsInterstitialRequesting = false;
  }

  public static void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
  {
    // A failed load clears both flags and schedules no retry.
    IsInterstitialLoad = false;
    IsInterstitialRequesting = false;
  }

  public static void HandleInterstitialOpened (object sender, EventArgs args)
  {
  }

  public static void HandleInterstitialClosed (object sender, EventArgs args)
  {
    // The loaded flag is cleared before RequestInterstitial so its guard lets the new request
    // through. IsInterstitialRequesting is already false from the load handler.
    IsInterstitialLoad = false;
    isAdMobInterstitialClosed = true;
    RequestInterstitial ();
  }

  public static void HandleInterstitialLeftApplication (object sender, EventArgs args)
  {
    isAdMobInterstitialClick = true;
    isAdMobInterstitialClosed = true;
    // The flag is set just before it is tested, so the condition depends only on IsImpression.
    // ImpressionUTC is therefore written only while IsImpression is false, and setting it to true
    // stops later writes.
    MarketingScript.IsTaskErrorCorrection = true;
    if (!MarketingScript.IsImpression && MarketingScript.IsTaskErrorCorrection) {
      MarketingScript.ImpressionUTC = System.DateTime.Now.Ticks.ToString ();
      MarketingScript.IsImpression = true;
    }
  }
}

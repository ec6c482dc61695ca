/*
 * Each test starts the game through Host, with Installed launching online and backdating the
 * stored install time, then changes the PlayerManagment and PhoenixAdsModel flags or the
 * DatabaseScript keys that the ad code checks. Engine.Step and Engine.Run advance the game, the
 * latter by the seconds given, so loads, scheduled retries and scene changes happen at those
 * calls. Results are read from each network's StandIn lists of banners and interstitials and from
 * the adblock panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneZo;
using UnityEngine;
using Xunit;
using Google = GoogleMobileAds.Api;
using K = PhoenixDatabaseKey.DatabaseKey;

/// <summary>J3 to J6: banners, interstitials, the pause after an ad click and the offer after a close.</summary>
public class AdsTests
{
    /// <summary>Online start-up on a device installed eight days ago, past every wait after install.</summary>
    static void Installed(int daysAgo = 8)
    {
        Host.Launch(online: true);
        // The install time goes in as DateTime ticks written as text;
        // NoOfferBeforeTheSkipTimeSinceInstall passes 1 day to fall inside the wait after install,
        // and EachGateStopsTheInterstitial stores now for the same effect.
        DatabaseScript.SetData(K.KAppInstalledTime, DateTime.Now.AddDays(-daysAgo).Ticks.ToString());
    }

    /// <summary>
    /// The newest Google banner, since a scene load makes another; Last throws if none has been
    /// made.
    /// </summary>
    static Google.BannerView Banner { get { return Google.StandIn.Banners.Last(); } }

    [Fact]
    public void TheGoogleBannerFollowsTheScene()
    {
        Installed();
        Assert.Equal(Google.AdPosition.Top, Banner.Position);
        Assert.True(Banner.Shown);

        Host.Load(PlayerManagment.SceneNames.SceneSelection);
        Assert.Equal(Google.AdPosition.Bottom, Banner.Position);
        Assert.True(Banner.Shown);

        Host.Load(PlayerManagment.SceneNames.SpaScene);
        Assert.True(Banner.Destroyed);
    }

    [Fact]
    public void ABlockedBannerIsTriedAgainAfterSixtySeconds()
    {
        Installed();
        // Three conditions that each must stop a banner: the player's ads switch, the admin's
        // switch and an ad block time of now. Each turn restores all three first, so only one is
        // off; ShowBanner must then make no banner and schedule itself again.
        var blocks = new List<Action>
        {
            () => PlayerManagment.IsAdsShow = false,
            () => PlayerManagment.IsAdminAdsShow = false,
            () => DatabaseScript.SetData(K.KPhoenixAdsBlockTime, DateTime.Now.Ticks.ToString()),
        };
        foreach (Action block in blocks)
        {
            PlayerManagment.IsAdsShow = PlayerManagment.IsAdminAdsShow = true;
            DatabaseScript.SetData(K.KPhoenixAdsBlockTime, string.Empty);
            int banners = Google.StandIn.Banners.Count;
            block();
            PhoenixAds.Instance.ShowBanner();
            Assert.Equal(banners, Google.StandIn.Banners.Count);
            Assert.True(PhoenixAds.Instance.IsInvoking("ShowBanner"));
            // Cancelled so the next turn's IsInvoking check cannot pass on this turn's retry.
            PhoenixAds.Instance.CancelInvoke();
        }

        PlayerManagment.IsAdsShow = PlayerManagment.IsAdminAdsShow = true;
        DatabaseScript.SetData(K.KPhoenixAdsBlockTime, string.Empty);
        // Ads are off only for this ShowBanner call, so the retry it schedules finds them on
        // again; 61 seconds passes the 60-second wait.
        PlayerManagment.IsAdsShow = false;
        PhoenixAds.Instance.ShowBanner();
        PlayerManagment.IsAdsShow = true;
        int before = Google.StandIn.Banners.Count;
        Engine.Run(61);
        Assert.True(Google.StandIn.Banners.Count > before);
    }

    [Fact]
    public void TheFacebookBannerRetriesOfflineAndAfterAFailedLoadAndShowsAtItsPosition()
    {
        Installed();
        FacebookAdsScript facebook = FacebookAdsScript.Instance;
        FacebookAdsScript.bannerPosition = AudienceNetwork.AdPosition.BOTTOM;

        // Offline no Facebook banner is created; once online with no fill, the next one appears
        // between 115 and 125 seconds after this call.
        Application.internetReachability = NetworkReachability.NotReachable;
        facebook.ShowBanner();
        Assert.Empty(AudienceNetwork.StandIn.Banners);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AudienceNetwork.StandIn.Fill = false;
        Engine.Run(115);
        Assert.Empty(AudienceNetwork.StandIn.Banners);
        Engine.Run(10);
        Assert.Single(AudienceNetwork.StandIn.Banners);

        // With fill on, a banner is shown at bannerPosition between 50 and 60 seconds later, so
        // the retry after a failed load takes longer than 50 seconds.
        AudienceNetwork.StandIn.Fill = true;
        Engine.Run(50);
        Assert.Single(AudienceNetwork.StandIn.Banners);
        Engine.Run(10);
        Assert.Equal(AudienceNetwork.AdPosition.BOTTOM, AudienceNetwork.StandIn.Banners.Last().ShownAt);
    }

    [Fact]
    public void FacebookAdsOutliveTheSceneTheyWereLoadedIn()
    {
        Installed();
        FacebookAdsScript.Instance.ShowBanner();
        Engine.Step();
        AudienceNetwork.AdView banner = AudienceNetwork.StandIn.Banners.Single();
        Assert.NotNull(banner.ShownAt);
        Host.Load(PlayerManagment.SceneNames.SceneSelection);
        // Facebook first where its filter matches the device's country.
        PhoenixAdsModel.Is_FbPriority = false;
        PhoenixAdsModel.Facebook_Filter_Country = new List<string> { "IN" };
        // Five minutes back clears the wait between interstitials that a time of now imposes in
        // EachGateStopsTheInterstitial.
        PlayerManagment.GameInterstitialTime = DateTime.Now.AddMinutes(-5).Ticks.ToString();
        Host.Press("SpaSceneButton");
        Engine.Step();
        // Leaving the scene disposes the Facebook banner, yet the interstitial counts as loaded
        // after the Step.
        Assert.True(banner.Disposed);
        Assert.True(FacebookAdsScript.isInterstrialLoaded);

        PlayerManagment.GameInterstitialTime = DateTime.Now.AddMinutes(-5).Ticks.ToString();
        // Next shows the interstitial at once, while the scene change waits for the frame after,
        // as SceneManager.LoadScene only marks the load as pending.
        Host.Press("Next");
        Assert.True(AudienceNetwork.StandIn.Interstitials.Single().Shown);
        Engine.Step();
        Assert.Equal("MakeUpScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnInterstitialIsRequestedWhenNoneIsLoadedAndShownOnceLoaded()
    {
        Installed();
        // No interstitial is loaded yet, so this call only requests one from Google; the Step lets
        // it load and the second call shows it.
        PhoenixAds.Instance.AlternativeInterstitialAds(true);
        Assert.Single(Google.StandIn.Interstitials);
        Assert.Empty(AudienceNetwork.StandIn.Interstitials);

        Engine.Step();
        PhoenixAds.Instance.AlternativeInterstitialAds(true);
        Assert.True(Google.StandIn.Interstitials[0].Shown);
    }

    [Fact]
    public void EachGateStopsTheInterstitial()
    {
        // Five gates: the player's and the admin's ad switches, an install time of now, an ad
        // block time of now and a last interstitial of now. Each turn relaunches and sets the last
        // interstitial five minutes back, so one gate is closed per turn.
        var gates = new List<Action>
        {
            () => PlayerManagment.IsAdsShow = false,
            () => PlayerManagment.IsAdminAdsShow = false,
            () => DatabaseScript.SetData(K.KAppInstalledTime, DateTime.Now.Ticks.ToString()),
            () => DatabaseScript.SetData(K.KPhoenixAdsBlockTime, DateTime.Now.Ticks.ToString()),
            () => PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString(),
        };
        foreach (Action gate in gates)
        {
            Installed();
            PlayerManagment.GameInterstitialTime = DateTime.Now.AddMinutes(-5).Ticks.ToString();
            gate();
            PhoenixAds.Instance.AlternativeInterstitialAds(false);
            Assert.Empty(Google.StandIn.Interstitials);
        }

        // With true the call still requests an interstitial when the last one was just now, so
        // that argument gets past the gate that false keeps.
        Installed();
        PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
        PhoenixAds.Instance.AlternativeInterstitialAds(true);
        Assert.Single(Google.StandIn.Interstitials);
    }

    [Fact]
    public void TheNetworkIsChosenByPriorityAndCountry()
    {
        Installed();
        PhoenixAdsModel.Is_FbPriority = true;
        PhoenixAds.Instance.AlternativeInterstitialAds(true);
        // Facebook first, and Google too where its filter (here Asia) matches.
        Assert.Single(AudienceNetwork.StandIn.Interstitials);
        Assert.Single(Google.StandIn.Interstitials);

        Engine.Step();
        PhoenixAdsModel.Is_FbPriority = false;
        PhoenixAdsModel.Facebook_Filter_Country = new List<string> { "IN" };
        PhoenixAds.Instance.AlternativeInterstitialAds(true);
        Assert.True(AudienceNetwork.StandIn.Interstitials[0].Shown);
        Assert.False(Google.StandIn.Interstitials[0].Shown);

        // With no country listed for Facebook, the Google interstitial is the one shown.
        PhoenixAdsModel.Facebook_Filter_Country = new List<string>();
        PhoenixAds.Instance.AlternativeInterstitialAds(true);
        Assert.True(Google.StandIn.Interstitials[0].Shown);

        // On iOS an empty priority in the stored config takes the built-in one, as on Android.
        Host.NewProcess();
        DatabaseScript.SetData(K.KAdsConfig, "{\"iOS\":{\"IsFbPriority\":\"\",\"CountryCode\":{\"Google\":\"\",\"Facebook\":\"\"}}}");
        Host.Device(RuntimePlatform.IPhonePlayer, false);
        Host.Load(PlayerManagment.SceneNames.SplashScene);
        Assert.True(PhoenixAdsModel.Is_FbPriority);
    }

    [Fact]
    public void AnAdClickPausesTheAdsForTheAdblockTime()
    {
        Installed();
        PhoenixAds.Instance.AlternativeInterstitialAds(true);
        Engine.Step();
        PhoenixAds.Instance.AlternativeInterstitialAds(true);

        Google.StandIn.Interstitials[0].UserClick();
        Engine.Step();

        Assert.True(Banner.Destroyed);
        Assert.True(PhoenixAds.Instance.AdblockDeactived());
        PhoenixAdblockActivated activated = PhoenixAdblockActivated.Instance;
        Assert.True(activated.PhoenixAdblockPanel.activeSelf);
        Assert.Contains("for 1 hour", activated.OrToptext.text);
        Assert.Contains("$0.99", activated.OrBottomtext.text);

        // 3601 seconds is one past the hour the panel names, so the pause is over and the stored
        // block time is cleared to empty.
        DatabaseScript.SetData(K.KPhoenixAdsBlockTime, DateTime.Now.AddSeconds(-3601).Ticks.ToString());
        Assert.False(PhoenixAds.Instance.AdblockDeactived());
        Assert.Equal(string.Empty, Host.Stored(K.KPhoenixAdsBlockTime));
    }

    [Fact]
    public void AClosedAdOffersAdblockAndItsButtonsBuyOrClose()
    {
        Installed();
        PhoenixAdblock adblock = PhoenixAdblock.Instance;
        PhoenixAds.Instance.AlternativeInterstitialAds(true);
        Engine.Step();
        PhoenixAds.Instance.AlternativeInterstitialAds(true);

        // A close, unlike the click above, opens the offer panel of PhoenixAdblock; its remove-ads
        // button closes it and asks for one purchase, the Android remove-ads key.
        Google.StandIn.Interstitials[0].UserClose();
        Engine.Step();
        Assert.True(adblock.PhoenixAdblockPanel.activeSelf);
        Assert.Contains("for 1 hour", adblock.OrTopText.text);
        Host.Press("AdblockRemoveAds");
        Engine.Step();
        Assert.False(adblock.PhoenixAdblockPanel.activeSelf);
        Assert.Equal(new[] { PlayerManagment.RemoveAdsAndroidPurchaseKey }, UnityEngine.Purchasing.StandIn.Asked);

        // With a skip of 2, the offer comes back on the third close after it was shown.
        for (int close = 1; close <= 3; close++)
        {
            PhoenixAds.Instance.InterstitialAdsClose();
            Assert.Equal(close == 3, adblock.PhoenixAdblockPanel.activeSelf);
        }
        // Emptied first so the assert can tell that closing the offer wrote a new
        // last-interstitial time.
        PlayerManagment.GameInterstitialTime = string.Empty;
        Host.Press("AdblockClose");
        Assert.False(adblock.PhoenixAdblockPanel.activeSelf);
        Assert.NotEqual(string.Empty, PlayerManagment.GameInterstitialTime);
    }

    [Fact]
    public void NoOfferBeforeTheSkipTimeSinceInstall()
    {
        Installed(daysAgo: 1);
        PlayerManagment.GameInterstitialTime = string.Empty;
        // One day after install is inside the skip time, so a close shows no offer yet still
        // records the interstitial time.
        PhoenixAds.Instance.InterstitialAdsClose();
        Assert.False(PhoenixAdblock.Instance.PhoenixAdblockPanel.activeSelf);
        Assert.NotEqual(string.Empty, PlayerManagment.GameInterstitialTime);
    }
}

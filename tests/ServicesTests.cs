/*
 * Tests of the start-up services, each set up through Host (a fresh process, the device platform,
 * the network, installed packages) and then read through the singletons involved. They cover the
 * in-game store, the cross-promo banner, reminders, the permission chain, sharing, the Facebook
 * link, and the stored data, default-value and encryption helpers. Host.Server serves the store
 * data and icons, Engine.Run lets downloads and delays finish, and AndroidDevice and iOSShareSheet
 * record what reached the device. MarketingDevice gives a start-up that asks for storage before
 * location.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AlneZo;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using K = PhoenixDatabaseKey.DatabaseKey;

/// <summary>J17 store, J18 cross-promotion, J19 reminders, J20 permissions, J22 share and Facebook, J23 stored data.</summary>
public class ServicesTests
{
    [Fact]
    public void TheStoreShowsAGameThatIsNeitherThisOneNorInstalled()
    {
        Host.NewProcess();
        // The package counts as installed before the device is set up and the splash scene loads.
        AndroidDevice.InstalledPackages.Add("com.example.icequeen");
        Host.Device(RuntimePlatform.Android, true);
        Host.Load(PlayerManagment.SceneNames.SplashScene);
        OurStoreScript store = OurStoreScript.Instance;

        // Three store items arrive, but only Mermaid Spa stays in moreList, so the installed Ice
        // Queen game is not offered.
        Assert.Equal(new[] { "Mermaid Spa" }, PlayerManagment.moreList.Select(g => g.gameName));
        Assert.Equal(3, PlayerManagment.OurStoreItemLenght);
        Assert.True(store.GameButton.activeSelf);
        Assert.Equal("Mermaid Spa", store.GameNameText.text);
        // The blue pixel shows that the button's sprite is the downloaded image.
        Assert.Equal(new Color(0, 0, 1, 1), store.ViewImg.sprite.texture.GetPixel(1, 1));
        Host.Press("GameButton");
        Assert.Equal("com.example.mermaidspa", Application.OpenedUrls.Last());

        Host.Launch(RuntimePlatform.IPhonePlayer, online: true);
        // After a fresh iPhone launch both games are listed.
        Assert.Equal(new[] { "Ice Queen Makeover", "Mermaid Spa" }, PlayerManagment.moreList.Select(g => g.gameName));
    }

    [Fact]
    public void NoStoreWhenDisabledOrEmpty()
    {
        Host.Launch();
        // A plain launch does not load the store, and the game button stays hidden.
        Assert.False(PlayerManagment.IsOurStoreLoad);
        Assert.False(OurStoreScript.Instance.GameButton.activeSelf);

        PlayerManagment.moreList.Clear();
        OurStoreScript.Instance.GameButton.SetActive(true);
        // With an empty list, GetRandomGame hides a button that was shown.
        OurStoreScript.Instance.GetRandomGame();
        Assert.False(OurStoreScript.Instance.GameButton.activeSelf);

        // A failed store request leaves the store hidden and throws nothing.
        PlayerManagment.IsOurStoreLoad = true;
        // The store link is pointed at a path the test server does not serve.
        PlayerManagment.APIOurStoreLink = Host.Server.Url + "/missing";
        Host.Load(PlayerManagment.SceneNames.SplashScene);
        Assert.False(OurStoreScript.Instance.GameButton.activeSelf);
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Exception"));
    }

    [Fact]
    public void TheCrossPromoBannerShowsADecodedIconAndOpensTheGame()
    {
        // One second of frames gives the promo download and decode time to finish.
        Host.Launch(online: true, seconds: 1);
        PhoenixCrossPromo promo = PhoenixCrossPromo.Instance;

        Assert.True(promo.GetComponent<Button>().enabled);
        Assert.True(promo.rawImage.enabled);
        // The green pixel shows that the raw image holds the decoded icon texture.
        Assert.Equal(new Color(0, 1, 0, 1), ((Texture2D)promo.rawImage.texture).GetPixel(0, 0));
        // The name text is the game name, a newline and " Install Now".
        Assert.Equal("Ice Queen Makeover\n Install Now", promo.GameNameText.text);
        Assert.True(promo.GameAdsLabes[0].activeSelf);
        Assert.Equal(promo.UpdatePos, promo.AdjustmentObject[0].transform.localPosition);

        // Without the package the press opens its Play Store page; once the package is installed
        // the press starts an activity for that package instead.
        Host.Press("CrossPromo");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.icequeen", Application.OpenedUrls.Last());
        AndroidDevice.InstalledPackages.Add("com.example.icequeen");
        Host.Press("CrossPromo");
        Assert.Contains("package=com.example.icequeen", AndroidDevice.StartedActivities.Single().ToString());

        // The info button opens the shared pop-up with the cross-promo info message.
        Host.Press("PromoInfo");
        Assert.Equal(PlayerManagment.CrossPromoInfoMessage, CustomPopUpScript.Instance.PopUpText.text);
    }

    [Fact]
    public void TheCrossPromoStaysHiddenOfflineOrOffAndAFailedDecodeEndsTheWait()
    {
        // A launch that is not online leaves the promo image disabled.
        Host.Launch(seconds: 1);
        Assert.False(PhoenixCrossPromo.Instance.rawImage.enabled);

        Host.Launch(RuntimePlatform.IPhonePlayer, online: true, seconds: 1);
        Assert.True(PhoenixCrossPromo.Instance.rawImage.enabled);
        // On iPhone the image shows, but the first ads label stays hidden.
        Assert.False(PhoenixCrossPromo.Instance.GameAdsLabes[0].activeSelf);
        // The flag is written with SetDataWithoutKey under the plain name "KIsCrossPromo".
        DatabaseScript.SetDataWithoutKey("KIsCrossPromo", "false");
        PhoenixCrossPromo.Instance.ShowCrossPromoUI();
        Assert.False(PhoenixCrossPromo.Instance.rawImage.enabled);

        var item = new PhoenixCrossPromoModel.CrossPromoGamesList { Name = "Broken" };
        // No icon comes from this download, yet IsDownloaded is set, so anything waiting on that
        // flag stops waiting.
        APIScript.Instance.DownLoadImage(item, Host.Server.Url + "/icons/game2.png", RuntimePlatform.Android);
        Engine.Run(0.5f);
        Assert.True(item.IsDownloaded);
        Assert.Null(item.Icon);
    }

    [Fact]
    public void WebPInfoReportsTheLibraryVersions()
    {
        // Both versions must be three dot-separated numbers with a major part that does not start
        // with 0.
        Assert.Matches(new Regex(@"^[1-9]\d*\.\d+\.\d+$"), WebP.Info.GetDecoderVersion());
        Assert.Matches(new Regex(@"^[1-9]\d*\.\d+\.\d+$"), WebP.Info.GetEncoderVersion());
    }

    [Fact]
    public void RemindersAreSetOneAndEightDaysAheadAndCleared()
    {
        Host.Launch();
        // An Android launch schedules ids 1 and 2; setting the weekly reminders again replaces
        // them with 3 and 4 and stores "4" as the week id.
        Assert.Equal(new[] { 1, 2 }, NotificationManager.Scheduled.Keys.OrderBy(k => k).ToArray());
        PhoenixNotification.Instance.SetWeeklyNotification(true);
        Assert.Equal(new[] { 3, 4 }, NotificationManager.Scheduled.Keys.OrderBy(k => k).ToArray());
        Assert.Equal("4", Host.Stored(K.KLocalNotiAndroidWeekId));

        // An empty leave message still leaves two reminders scheduled.
        PlayerManagment.LocalNotiLeaveMsg = string.Empty;
        PhoenixNotification.Instance.SetWeeklyNotification(true);
        Assert.Equal(2, NotificationManager.Scheduled.Count);
        // Clearing removes every reminder and empties the stored Android id.
        PhoenixNotification.Instance.ClearWeeklyNotification();
        Assert.Empty(NotificationManager.Scheduled);
        Assert.Equal(string.Empty, Host.Stored(K.KLocalNotiAndroidId));

        // An iPhone launch schedules nothing.
        Host.Launch(RuntimePlatform.IPhonePlayer);
        Assert.Empty(NotificationManager.Scheduled);
    }

    /// <summary>A device with the marketing "Download" app installed, so start-up asks for storage first.</summary>
    static void MarketingDevice()
    {
        Host.NewProcess();
        // KMarket holds JSON listing one app of type "Download", and that package is installed
        // before the splash scene loads.
        DatabaseScript.SetData(K.KMarket, "{\"Apps\":[{\"BundleId\":\"com.example.market\",\"Type\":\"Download\"}]}");
        AndroidDevice.InstalledPackages.Add("com.example.market");
        Host.Load(PlayerManagment.SceneNames.SplashScene);
    }

    [Fact]
    public void StartUpAsksForLocationAndHidesTheHudOnTheAnswer()
    {
        Host.Launch();
        // A plain start-up asks for fine location only.
        Assert.Equal(new[] { AndroidPermission.ACCESS_FINE_LOCATION }, UniAndroidPermission.Asked);
        HudScript.Instance.HudActivated();
        // Showing the HUD and then allowing location hides it again.
        UniAndroidPermission.Answer(UniAndroidPermission.Reply.Allow);
        Assert.False(HudScript.Instance.HudPanel.activeSelf);
    }

    [Fact]
    public void AllowedStorageChainsLocationAndStartsLoading()
    {
        MarketingDevice();
        // With the marketing app, storage is asked first and loading has not started.
        Assert.Equal(new[] { AndroidPermission.WRITE_EXTERNAL_STORAGE }, UniAndroidPermission.Asked);
        Assert.False(PlayerManagment.IsAPILoad);

        // Allowing storage asks for location next, and loading starts within 1.1 seconds.
        UniAndroidPermission.Answer(UniAndroidPermission.Reply.Allow);
        Assert.Equal(AndroidPermission.ACCESS_FINE_LOCATION, UniAndroidPermission.Asked.Last());
        Engine.Run(1.1f);
        Assert.True(PlayerManagment.IsAPILoad);
    }

    [Fact]
    public void DeniedStorageLeadsToTheSettingsPageAndBackOnResume()
    {
        MarketingDevice();
        // Deny-and-never-ask shows the permission pop-up; its button 0 opens the app's settings
        // page, found as a "package:" activity.
        UniAndroidPermission.Answer(UniAndroidPermission.Reply.DenyAndNeverAskAgain);
        Assert.Equal(PlayerManagment.PermissionMessage, CustomPopUpScript.Instance.PopUpText.text);
        CustomPopUpScript.Instance.PopUpButtons[0].GetComponent<Button>().onClick.Invoke();
        Assert.Contains("package:com.alnezo.ranipadmavati", AndroidDevice.StartedActivities.Single().ToString());

        // While still denied, resuming shows the permission message again, which the blanked text
        // makes visible.
        CustomPopUpScript.Instance.PopUpText.text = string.Empty;
        Engine.Broadcast("OnApplicationPause", false);
        Assert.Equal(PlayerManagment.PermissionMessage, CustomPopUpScript.Instance.PopUpText.text);

        // Once granted, resuming goes on to location and starts loading as the allowed path does.
        UniAndroidPermission.Granted.Add(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        Engine.Broadcast("OnApplicationPause", false);
        Assert.Equal(AndroidPermission.ACCESS_FINE_LOCATION, UniAndroidPermission.Asked.Last());
        Engine.Run(1.1f);
        Assert.True(PlayerManagment.IsAPILoad);
    }

    [Fact]
    public void ShareSendsTheTextThroughTheDevice()
    {
        Host.Launch();
        Host.Press("Share");
        // On Android sharing is one SEND intent carrying the Android message as plain text.
        string intent = AndroidDevice.StartedActivities.Single().ToString();
        Assert.Contains("action=android.intent.action.SEND", intent);
        Assert.Contains("extra:android.intent.extra.TEXT=" + PlayerManagment.shareMsgAndroid, intent);
        Assert.Contains("type=text/plain", intent);

        Host.Launch(RuntimePlatform.IPhonePlayer);
        Host.Press("Share");
        // On iPhone the share sheet gets the iOS message; in the editor a second press adds no
        // share.
        Assert.Equal(PlayerManagment.shareMsgiOS, iOSShareSheet.Shared.Single().Key);
        Application.isEditor = true;
        Host.Press("Share");
        Assert.Single(iOSShareSheet.Shared);
    }

    [Fact]
    public void FacebookOpensTheAppLinkOnlyWhenTheAppIsInstalled()
    {
        Host.Launch();
        Host.Load(PlayerManagment.SceneNames.SceneSelection);
        Host.Press("Facebook");
        // Without the Facebook package the page link opens; with it the Android app id opens.
        Assert.Equal(PlayerManagment.FacebookPageLink, Application.OpenedUrls.Last());
        AndroidDevice.InstalledPackages.Add("com.facebook.katana");
        Host.Press("Facebook");
        Assert.Equal(PlayerManagment.FbAppAndroidId, Application.OpenedUrls.Last());
        // Switching to iPhone opens the page link again, even with the Android package installed.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Host.Press("Facebook");
        Assert.Equal(PlayerManagment.FacebookPageLink, Application.OpenedUrls.Last());
    }

    [Fact]
    public void StoredDataDefaultsAndSecurity()
    {
        Host.NewProcess();
        // SetData and SetDataWithoutKey store independent entries, and reading a deleted key gives
        // an empty string.
        DatabaseScript.SetData(K.KRateUsVersion, "1.0");
        DatabaseScript.SetDataWithoutKey("Raw", "x");
        Assert.Equal("1.0", DatabaseScript.GetData(K.KRateUsVersion));
        Assert.Equal("x", DatabaseScript.GetDataWithoutKey("Raw"));
        DatabaseScript.DeleteData(K.KRateUsVersion);
        Assert.Equal(string.Empty, DatabaseScript.GetData(K.KRateUsVersion));
        // ClearAllData(false) keeps a value stored without key; ClearAllData(true) removes it too.
        DatabaseScript.ClearAllData(false);
        Assert.Equal("x", DatabaseScript.GetDataWithoutKey("Raw"));
        DatabaseScript.ClearAllData(true);
        Assert.Equal(string.Empty, DatabaseScript.GetDataWithoutKey("Raw"));

        // An empty input falls back to the default text, parsed to the asked type.
        Assert.Equal(7, DefaultValues.Int(string.Empty, "7"));
        Assert.True(DefaultValues.Bool("True"));
        Assert.Equal("d", DefaultValues.String(string.Empty, "d"));
        Assert.Equal(2.5, DefaultValues.Double(string.Empty, "2.5"));

        // The ciphertext must not contain "IN", and decrypting with the same key gives back the
        // exact input.
        string secret = PhoenixSecurity.Encrypt("[{\"iso_2\":\"IN\"}]", PhoenixSecurityKeys.locationKey);
        Assert.DoesNotContain("IN", secret);
        Assert.Equal("[{\"iso_2\":\"IN\"}]", PhoenixSecurity.Decrypt(secret, PhoenixSecurityKeys.locationKey));
    }
}

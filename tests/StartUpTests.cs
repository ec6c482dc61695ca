/*
 * Checks start-up behaviour when the splash scene loads, by asserting on stored preferences and
 * static fields afterwards. Most tests launch twice, keeping stored preferences between launches,
 * so the second launch shows whether stored values are reused or replaced. Built-in settings show
 * up as 7200 for the adblock time, and server answers show up as 3600.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;
using K = PhoenixDatabaseKey.DatabaseKey;

/// <summary>J1: start-up settings through APIScript.Start on the SplashScene.</summary>
public class StartUpTests
{
    /// <summary>
    /// Uses the same day-month-year format the tests expect in KAppInstalledDate and KAPICallToday.
    /// </summary>
    static string Today { get { return DateTime.Now.ToString("dd-MM-yyyy"); } }

    [Fact]
    public void FirstLaunchOfflineStoresTheBuiltInSettingsAndStartsTheGame()
    {
        Host.Launch();

        Assert.Contains("KIsAdminAdsShow", Host.Stored(K.KDefaultDB));
        Assert.Equal("7200", Host.Stored(K.KAdblockTimeInSec));
        Assert.Equal("45", Host.Stored(K.KInterstitialInterval));
        Assert.Equal("7200", PlayerManagment.AdblockTimeInSec);
        Assert.Equal("Princess : I'm waiting, Dress me well!!", PlayerManagment.LocalNotiLeaveMsg);
        Assert.Equal(Today, Host.Stored(K.KAppInstalledDate));
        Assert.NotEqual(string.Empty, Host.Stored(K.KAppInstalledTime));
        Assert.Equal("1.0", Host.Stored(K.KCurrentVersion));
        Assert.Equal("YOUR_ADMOB_ANDROID_BANNER_ID", PhoenixAdsModel.Google_BannerId);
        Assert.NotEqual(string.Empty, Host.Stored(K.KCrossConfig));
        Assert.True(PlayerManagment.IsAPILoad);
        Assert.False(Host.Find<HudScript>().HudPanel.activeSelf);
        Assert.Equal(GoogleMobileAds.Api.AdPosition.Top, GoogleAdsScript.bannerPosition);
        // Expects the scheduled notifications at index 1 and index 2 to have delays of one day and
        // eight days.
        Assert.Equal(new[] { 1.0, 8.0 }, new[] { NotificationManager.Scheduled[1].Delay.TotalDays, NotificationManager.Scheduled[2].Delay.TotalDays });
    }

    [Fact]
    public void LaterLaunchTheSameDayReadsTheStoredValues()
    {
        Host.Launch();
        // Replaces the stored value before relaunching online, so "100" rather than the server's
        // 3600 shows the stored value was read.
        DatabaseScript.SetData(K.KAdblockTimeInSec, "100");

        Host.Launch(online: true, keepPrefs: true);

        Assert.Equal("100", PlayerManagment.AdblockTimeInSec);
        Assert.Contains("Dress me well", Host.Stored(K.KDefaultDB));
    }

    [Fact]
    public void NewAppVersionStampsTheUpdateTime()
    {
        Host.Launch();
        // A first launch leaves the update time empty, which the second launch then has to fill.
        Assert.Equal(string.Empty, Host.Stored(K.KAppUpdatedTime));

        Host.NewProcess(keepPrefs: true);
        // Raising the version before reloading is the only difference between the launches, so the
        // new stamp must come from the version change.
        Application.version = "1.1";
        Host.Load(PlayerManagment.SceneNames.SplashScene);

        Assert.NotEqual(string.Empty, Host.Stored(K.KAppUpdatedTime));
        Assert.Equal("1.1", Host.Stored(K.KCurrentVersion));
    }

    [Fact]
    public void OnlineFirstLaunchStoresEachKeywordRawAndRaisesDataUpdated()
    {
        Host.NewProcess();
        bool? updated = null;
        // The flag is nullable, so if the event is never raised it stays null and Assert.True
        // fails.
        APIScript.DataUpdated += isUpdated => updated = isUpdated;
        Host.Device(RuntimePlatform.Android, true);
        Host.Load(PlayerManagment.SceneNames.SplashScene);

        Assert.True(updated);
        // Reads the keyword by its literal name instead of through a K key.
        Assert.Equal("true", DatabaseScript.GetDataWithoutKey("KIsCrossPromo"));
        Assert.Equal("3600", Host.Stored(K.KAdblockTimeInSec));
        Assert.Equal("3600", PlayerManagment.AdblockTimeInSec);
        Assert.Equal(Host.Server.Url + "/store", PlayerManagment.APIOurStoreLink);
        Assert.Contains("the server says hi", Host.Stored(K.KDefaultDB));
    }

    [Fact]
    public void AnAnswerThatCannotBeReadFallsBackToTheBuiltInSettings()
    {
        Host.NewProcess();
        // Sends the settings request to a /missing path, so the expected 7200 shows the built-in
        // settings were used instead.
        PlayerManagment.OurAPIGetLink = Host.Server.Url + "/missing";
        Host.Device(RuntimePlatform.Android, true);
        Host.Load(PlayerManagment.SceneNames.SplashScene);

        Assert.Equal("7200", PlayerManagment.AdblockTimeInSec);
        Assert.Contains("Dress me well", Host.Stored(K.KDefaultDB));
    }

    [Fact]
    public void NextDayFetchesTheSettingsAgain()
    {
        Host.Launch();
        // Sets the stored call date to a past day, so the next launch does not count the fetch as
        // already done today; the 3600 result and today's date confirm it fetched again.
        DatabaseScript.SetData(K.KAPICallToday, "01-01-2000");

        Host.Launch(online: true, keepPrefs: true);

        Assert.Equal("3600", PlayerManagment.AdblockTimeInSec);
        Assert.Equal(Today, Host.Stored(K.KAPICallToday));
    }
}

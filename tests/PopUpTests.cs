/*
 * Tests of the shared custom pop-up, mostly driven the way the game drives it: a test puts a
 * pop-up kind in PlayerManagment.NativeType, calls MobileNativeRequest.NativeRequest, then reads
 * the panel, title, text and the three buttons of CustomPopUpScript.Instance, or clicks one of
 * those buttons. Other tests open pop-ups by pressing in-game buttons, calling version and rating
 * checks, or through the back key. Each test starts from Host.Launch. The assertions read static
 * state the clicks leave behind: PlayerManagment fields, stored keys, opened URLs, device
 * activities and store requests. Where a click leads to deferred work such as a scene load,
 * Engine.Step runs a frame before the check.
 */
using System;
using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using K = PhoenixDatabaseKey.DatabaseKey;
using Type = PlayerManagment.NativePopType;

/// <summary>J8 pop-ups, J9 rating and more games, J10 update prompt, J21 back button.</summary>
public class PopUpTests
{
    /// <summary>
    /// Read through the singleton on every use, so each test sees whichever instance its own launch
    /// holds.
    /// </summary>
    static CustomPopUpScript PopUp { get { return CustomPopUpScript.Instance; } }
    /// <summary>
    /// Uses activeSelf, so only the panel's own flag counts, not whether its parents are active.
    /// </summary>
    static bool Open { get { return PopUp.GameCustomPopupPanel.activeSelf; } }

    /// <summary>
    /// NativeRequest takes no argument, so the kind must be in PlayerManagment.NativeType before
    /// the call.
    /// </summary>
    static void Request(Type type)
    {
        PlayerManagment.NativeType = type;
        MobileNativeRequest.NativeRequest();
    }

    /// <summary>
    /// Invokes the Button's onClick listeners directly rather than simulating a pointer over the
    /// button.
    /// </summary>
    static void Click(int button) { PopUp.PopUpButtons[button].GetComponent<Button>().onClick.Invoke(); }

    /// <summary>
    /// The click follows the request with no frame in between, so the button listeners must already
    /// be in place when NativeRequest returns.
    /// </summary>
    static void Request(Type type, int button)
    {
        Request(type);
        Click(button);
    }

    [Fact]
    public void EachTypeOpensItsPopUp()
    {
        // GoHome hides button 0 and labels buttons 1 and 2 with the GoHome contents.
        Host.Launch();
        Request(Type.GoHome);
        Assert.True(Open);
        Assert.Equal(PlayerManagment.GoHomeTitle, PopUp.TitleText.text);
        Assert.Equal(PlayerManagment.GoHomeMessage, PopUp.PopUpText.text);
        Assert.False(PopUp.PopUpButtons[0].activeSelf);
        Assert.Equal(PlayerManagment.GoHomeButtonContent, PopUp.PopUpButtons[1].GetComponentInChildren<Text>().text);
        Assert.Equal(PlayerManagment.GoHomeNoButtonContent, PopUp.PopUpButtons[2].GetComponentInChildren<Text>().text);

        // The same panel is reused: the Internet request shows button 0 and hides button 1 without
        // the panel being closed first.
        Request(Type.Internet);
        Assert.Equal(PlayerManagment.InternetMessage, PopUp.PopUpText.text);
        Assert.True(PopUp.PopUpButtons[0].activeSelf);
        Assert.False(PopUp.PopUpButtons[1].activeSelf);
        Assert.Equal(PlayerManagment.InternetButtonContent, PopUp.PopUpButtons[0].GetComponentInChildren<Text>().text);

        // The list repeats GoHome and Internet, so these two are checked both after another kind
        // and from a closed panel.
        foreach (Type type in new[] { Type.CompulsoryRating, Type.RatingButton, Type.GoHome, Type.ResetPage, Type.HomeRemoveAds,
            Type.MoreGamesShow, Type.Internet, Type.VersionHard, Type.VersionSoft, Type.Permission, Type.CrossPromoInfo })
        {
            // Closing the panel and blanking the text first means Open can only be true because
            // this request opened it.
            PopUp.GameCustomPopupPanel.SetActive(false);
            PopUp.PopUpText.text = string.Empty;
            Request(type);
            Assert.True(Open, type.ToString());
            // On two bools, != is exclusive or: for every kind listed, exactly one of button 0 and
            // button 1 is shown.
            Assert.True(PopUp.PopUpButtons[0].activeSelf != PopUp.PopUpButtons[1].activeSelf, type.ToString());
        }
    }

    [Fact]
    public void EachClickRunsItsAction()
    {
        Host.Launch();
        // Button 1 of MoreGamesShow closes the panel, and the URL list holds just the Play Store
        // homepage.
        Request(Type.MoreGamesShow, 1);
        Assert.False(Open);
        Assert.Equal(new[] { PlayerManagment.PlayStoreHomepage }, Application.OpenedUrls);

        // Button 0 of the hard version prompt stores the server's Android version as the
        // acknowledged hard-update version.
        Request(Type.VersionHard, 0);
        Assert.Equal(PlayerManagment.VersionAndroid, Host.Stored(K.KHardPopUpVersion));

        // Button 1 of the rating prompt records the running app version and sets the skip flag for
        // this run.
        Request(Type.RatingButton, 1);
        Assert.Equal(Application.version, Host.Stored(K.KRateUsVersion));
        Assert.True(PlayerManagment.isThisTimeSkipRating);

        Request(Type.Permission, 0);
        // Single also asserts that this is the only activity started so far in the test.
        Assert.Contains("android.settings.APPLICATION_DETAILS_SETTINGS", AndroidDevice.StartedActivities.Single().ToString());

        // Reachability changes and one frame runs before the remove-ads pop-up is requested.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Step();
        Request(Type.HomeRemoveAds, 1);
        CustomPopUpScript.CustomPopUpButtonClickEvent = "RemoveAds";
        Click(1);
        // Two store requests are expected, one from the first click on button 1 and one from the
        // click made after the click event is set to "RemoveAds".
        Assert.Equal(2, UnityEngine.Purchasing.StandIn.Asked.Count);
    }

    [Fact]
    public void TheConfirmationsOfTheInSceneMenuGoHomeOrResetTheScene()
    {
        Host.Launch();
        Host.Load(PlayerManagment.SceneNames.DressUpScene);
        PlayerManagment.DressUpSelectedIndex = 3;
        // Pressing Reset opens its confirmation at once, so the click can follow without a frame.
        Host.Press("Reset");
        // Button 2 turns the reset down: after a frame the selected index is still 3.
        Click(2);
        Engine.Step();
        Assert.Equal(3, PlayerManagment.DressUpSelectedIndex);

        Host.Press("Reset");
        // Button 1 confirms: the index drops to 0 and IsDressUpReset is set before any frame runs,
        // and the scene is loaded again one frame later.
        Click(1);
        Assert.Equal(0, PlayerManagment.DressUpSelectedIndex);
        Assert.True(PlayerManagment.IsDressUpReset);
        Engine.Step();
        Assert.Contains("Scene loaded: DressUpScene", Engine.Log.Last(l => l.StartsWith("Scene")));

        Host.Press("Home");
        // Closing the Home pop-up puts NativeType back to None and leaves the scene as it is.
        Host.Press("PopUpClose");
        Assert.False(Open);
        Assert.Equal(Type.None, PlayerManagment.NativeType);
        Engine.Step();
        Assert.Equal("DressUpScene", SceneManager.GetActiveScene().name);

        Host.Press("Home");
        // Button 1 of the Home pop-up goes to SplashScene after one frame.
        Click(1);
        Engine.Step();
        Assert.Equal("SplashScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CompulsoryRatingStopsPlayOnceDueUntilRated()
    {
        Host.Launch();
        // Straight after launch no prompt is due, and the method returns true.
        Assert.True(PhoenixNativeSystem.Instance.NotPlayingUntilRateUs());

        // An install time sixteen days back, stored as ticks in text, makes the prompt due: the
        // method returns false and shows the rating pop-up with button 0.
        DatabaseScript.SetData(K.KAppInstalledTime, DateTime.Now.AddDays(-16).Ticks.ToString());
        Assert.False(PhoenixNativeSystem.Instance.NotPlayingUntilRateUs());
        Assert.Equal(PlayerManagment.RatingMessage, PopUp.PopUpText.text);
        Assert.True(PopUp.PopUpButtons[0].activeSelf);

        Click(0);
        // With the per-run skip flag cleared again, the method still returns true, so the click on
        // button 0 is remembered beyond that flag.
        PlayerManagment.isThisTimeSkipRating = false;
        Assert.True(PhoenixNativeSystem.Instance.NotPlayingUntilRateUs());
    }

    [Fact]
    public void RateUsAndMoreGamesButtonsOpenTheirPopUps()
    {
        // On iPhone the rating pop-up shows button 2, and the more-games link is the App Store
        // homepage.
        Host.Launch(RuntimePlatform.IPhonePlayer);
        Host.Press("RateUs");
        Assert.Equal(PlayerManagment.RatingMessage, PopUp.PopUpText.text);
        Assert.True(PopUp.PopUpButtons[2].activeSelf);

        Host.Press("MoreGames");
        Assert.Equal(PlayerManagment.MoreGamesMessage, PopUp.PopUpText.text);
        Click(1);
        Assert.Equal(new[] { PlayerManagment.AppStoreHomepage }, Application.OpenedUrls);
    }

    [Fact]
    public void ANewerServerVersionAsksForTheUpdateUntilAcknowledged()
    {
        Host.Launch();
        // A server version of "1.2" with HardAndroid "1" gives the hard prompt: the server message
        // as text and button 0 shown.
        PlayerManagment.VersionAndroid = "1.2";
        PlayerManagment.HardAnroidMsg = "Update now.";
        PlayerManagment.HardAndroid = "1";
        VersionUpdater.Instance.CheckUpdateAvailable();
        Assert.Equal("Update now.", PopUp.PopUpText.text);
        Assert.True(PopUp.PopUpButtons[0].activeSelf);

        // With HardAndroid "0", resuming the app checks again and now shows button 2.
        PlayerManagment.HardAndroid = "0";
        Engine.Broadcast("OnApplicationPause", false);
        Assert.True(PopUp.PopUpButtons[2].activeSelf);
        // Acknowledging through button 2 stores "1.2", and the next check opens nothing for that
        // version, while "1.3" opens the prompt again.
        Click(2);
        Assert.Equal("1.2", Host.Stored(K.KHardPopUpVersion));

        PopUp.PopUpText.text = string.Empty;
        VersionUpdater.Instance.CheckUpdateAvailable();
        Assert.False(Open);
        PlayerManagment.VersionAndroid = "1.3";
        VersionUpdater.Instance.CheckUpdateAvailable();
        Assert.True(Open);

        // The acknowledged version installed, a still newer one is offered.
        PopUp.GameCustomPopupPanel.SetActive(false);
        Application.version = "1.2";
        PlayerManagment.VersionAndroid = "1.8";
        VersionUpdater.Instance.CheckUpdateAvailable();
        Assert.True(Open);

        PopUp.GameCustomPopupPanel.SetActive(false);
        // An empty server message means no prompt, even for a newer version.
        PlayerManagment.HardAnroidMsg = string.Empty;
        VersionUpdater.Instance.CheckUpdateAvailable();
        Assert.False(Open);
    }

    [Fact]
    public void TheBackButtonAsksTheDeviceAndQuitsOnYes()
    {
        Host.Launch();
        // Releasing Escape reaches the device as exactly one static ShowTwoButtonAlert call.
        Input.ReleaseKey(KeyCode.Escape);
        Engine.Step();
        Assert.Equal("nativeui.NativeDialog.ShowTwoButtonAlert", AndroidDevice.StaticCalls.Single().Key);

        // A reply of "1" does not quit; after Escape is released again and two frames run, a reply
        // of "0" quits.
        AndroidDevice.UnitySendMessage("NativeDialog", "OnButtonClicked", "1");
        Assert.False(Application.HasQuit);
        Input.ReleaseKey(KeyCode.Escape);
        Engine.Step();
        Engine.Step();
        AndroidDevice.UnitySendMessage("NativeDialog", "OnButtonClicked", "0");
        Assert.True(Application.HasQuit);

        // On iPhone the back key makes no native dialog call.
        Host.Launch(RuntimePlatform.IPhonePlayer);
        Input.ReleaseKey(KeyCode.Escape);
        Engine.Step();
        Assert.Empty(AndroidDevice.StaticCalls);
    }
}

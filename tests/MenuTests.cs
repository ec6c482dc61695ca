/*
 * Checks the main menu and the in-scene menu: sound switches that persist between launches, scene
 * buttons and their reset flags, the shared Facebook/restore button, the remove-ads offer and the
 * screenshot preview. Tests press controls by name and advance the engine. Scene changes take
 * effect a frame later, so most tests step before reading the active scene.
 */
using System;
using System.IO;
using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using K = PhoenixDatabaseKey.DatabaseKey;
using S = PlayerManagment.SceneNames;

/// <summary>J11 main menu and J12 in-scene menu.</summary>
public class MenuTests
{
    /// <summary>
    /// Scene names are compared with the enum's ToString, so the enum names must match the scene
    /// names.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void MusicAndSoundSwitchesAreKeptAcrossRuns()
    {
        Host.Launch();
        SplashHandler menu = SplashHandler.Instance;
        // Music starts on. Turning off music and sound swaps both sprites and stops the first
        // audio source.
        Assert.Same(menu.BT_Music_On, menu.MusicBtnToggle.sprite);
        Host.Press("Music");
        Host.Press("Sound");
        Assert.Same(menu.BT_Music_Off, menu.MusicBtnToggle.sprite);
        Assert.Same(menu.BT_Sound_Off, menu.SoundBtnToggle.sprite);
        Assert.False(SoundManager.Instance.GetComponents<AudioSource>()[0].isPlaying);

        // A launch that keeps stored data restores both switches as off; pressing Music starts the
        // music again.
        Host.Launch(keepPrefs: true);
        menu = SplashHandler.Instance;
        Assert.Same(menu.BT_Music_Off, menu.MusicBtnToggle.sprite);
        Assert.Same(menu.BT_Sound_Off, menu.SoundBtnToggle.sprite);
        Host.Press("Music");
        Assert.True(SoundManager.Instance.GetComponents<AudioSource>()[0].isPlaying);
    }

    [Fact]
    public void PlayClearsTheMakeUpLayersAndOpensTheSceneSelection()
    {
        Host.Launch();
        // Dirty pixels in every shared layer and a chosen lens. Play clears both the layers and
        // the lens (back to -1) before the selection scene opens.
        foreach (Sprite layer in Scenes.Layers) layer.texture.SetPixel(3, 3, Color.black);
        PlayerManagment.LensIndex = 2;

        Host.Press("Play");
        Engine.Step();

        Assert.All(Scenes.Layers, layer => Assert.Equal(Color.clear, layer.texture.GetPixel(3, 3)));
        Assert.Equal(-1, PlayerManagment.LensIndex);
        Assert.Equal(S.SceneSelection.ToString(), Scene);
    }

    [Fact]
    public void SceneButtonsSetTheirResetFlagsAndIgnoreASecondTap()
    {
        Host.Launch();
        Host.Load(S.SceneSelection);
        // A second scene button in the same frame is ignored. DressUp loads, the make-up reset
        // flag stays false and the selected category index returns to 0.
        PlayerManagment.DressUpButtonSelectedIndex = 4;
        Host.Press("DressUpSceneButton");
        Host.Press("MakeUpSceneButton");
        Engine.Step();
        Assert.Equal(S.DressUpScene.ToString(), Scene);
        Assert.True(PlayerManagment.IsDressUpReset);
        Assert.False(PlayerManagment.IsMakeUpReset);
        Assert.Equal(0, PlayerManagment.DressUpButtonSelectedIndex);

        Host.Load(S.SceneSelection);
        Host.Press("MakeUpSceneButton");
        Assert.True(PlayerManagment.IsMakeUpReset);
        Engine.Step();
        Assert.Equal(S.MakeUpScene.ToString(), Scene);

        // GoHome returns to the splash scene and sets isRemovePopUpShow.
        Host.Load(S.SceneSelection);
        Host.Press("GoHome");
        Engine.Step();
        Assert.Equal(S.SplashScene.ToString(), Scene);
        Assert.True(PlayerManagment.isRemovePopUpShow);
    }

    [Fact]
    public void TheSharedButtonRestoresOnIOSAndOpensFacebookOnAndroid()
    {
        Host.Launch();
        // On Android without the app package, the button opens the page link. With the package
        // installed it opens the app link, and the button shows FacebookImage.
        Host.Press("FacebookRestore");
        Assert.Equal(PlayerManagment.FacebookPageLink, Application.OpenedUrls.Last());
        AndroidDevice.InstalledPackages.Add("com.facebook.katana");
        Host.Press("FacebookRestore");
        Assert.Equal(PlayerManagment.FbAppAndroidId, Application.OpenedUrls.Last());
        Assert.Same(SplashHandler.Instance.FacebookImage, SplashHandler.Instance.MenuFacebookRestore.sprite);

        // On iPhone the button is hidden at launch and shown after a second online. Pressing it
        // shows the restore message a frame later.
        Host.Launch(RuntimePlatform.IPhonePlayer, online: true);
        Assert.False(SplashHandler.Instance.FacebookButton.activeSelf);
        Engine.Run(1);
        Assert.True(SplashHandler.Instance.FacebookButton.activeSelf);
        Host.Press("FacebookRestore");
        Engine.Step();
        Assert.Equal("Restore Successfully.", CustomPopUpScript.Instance.PopUpText.text);
    }

    [Fact]
    public void TheHomeRemoveAdsOfferComesOneTimeInThreeOffAndroid()
    {
        int offers = 0;
        // Across twelve iPhone launches with a 20-day-old install, the offer must come at least
        // once and at most 8 times, so it is drawn at random.
        for (int run = 0; run < 12; run++)
        {
            Host.Launch(RuntimePlatform.IPhonePlayer, online: true);
            DatabaseScript.SetData(K.KAppInstalledTime, DateTime.Now.AddDays(-20).Ticks.ToString());
            Host.Load(S.SceneSelection);
            // Reseeding after the load makes each run's draw depend only on run.
            UnityEngine.Random.Source = new System.Random(run);
            Host.Press("GoHome");
            Engine.Step();
            if (PlayerManagment.NativeType == PlayerManagment.NativePopType.HomeRemoveAds) offers++;
        }
        Assert.InRange(offers, 1, 8);

        // On Android six returns home never bring this offer.
        Host.Launch(online: true);
        DatabaseScript.SetData(K.KAppInstalledTime, DateTime.Now.AddDays(-20).Ticks.ToString());
        for (int run = 0; run < 6; run++)
        {
            Host.Load(S.SceneSelection);
            Host.Press("GoHome");
            Engine.Step();
            Assert.NotEqual(PlayerManagment.NativePopType.HomeRemoveAds, PlayerManagment.NativeType);
        }
    }

    [Fact]
    public void TheSplashDollWearsALoadedOutfitAndBlinks()
    {
        // The short first run allows a check before the first blink.
        Host.Launch(seconds: 0.05f);
        SplashSceneDollHandler doll = UnityEngine.Object.FindObjectOfType<SplashSceneDollHandler>();
        Assert.Contains(doll.Dress.sprite, doll.dollcloth.Select(c => c.Dress));
        // Both lenses show one sprite.
        Assert.Same(doll.RLens.sprite, doll.LLens.sprite);
        // At 0.2 s the eye object is active, at 0.7 s it is hidden, and at 5.2 s it is active
        // again.
        Engine.Run(0.15f);
        Assert.True(doll.Eye.activeSelf);
        Engine.Run(0.5f);
        Assert.False(doll.Eye.activeSelf);
        Engine.Run(4.5f);
        Assert.True(doll.Eye.activeSelf);
    }

    [Fact]
    public void TheInSceneMenuOpensClosesAndMovesBetweenScenes()
    {
        Host.Launch();
        Host.Load(S.SpaScene);
        // On load the panel has played only its close animation, at speed 0.5. Opening sets speed
        // 1.2, and closing adds a second play.
        Animator panel = UIMenuHandler.Instance.MenuOpenButton.GetComponent<Animator>();
        Assert.Equal(new[] { "UIMenu_Panel_Close" }, panel.played);
        Assert.Equal(0.5f, panel.speed);
        Host.Press("MenuOpen");
        Assert.Equal(1.2f, panel.speed);
        Host.Press("MenuClose");
        Assert.Equal(2, panel.played.Count);

        // Next from Spa sets the make-up reset flag and clears the lens at once; the scene changes
        // a frame later.
        PlayerManagment.LensIndex = 3;
        Host.Press("Next");
        Assert.True(PlayerManagment.IsMakeUpReset);
        Assert.Equal(-1, PlayerManagment.LensIndex);
        Engine.Step();
        Assert.Equal(S.MakeUpScene.ToString(), Scene);

        // Previous marks a backward load and leaves all three reset flags false.
        Host.Press("Previous");
        Assert.True(PlayerManagment.IsPrivousSceneLoad);
        Assert.False(PlayerManagment.IsMakeUpReset || PlayerManagment.IsSpaReset || PlayerManagment.IsDressUpReset);
        Engine.Step();
        Assert.Equal(S.SpaScene.ToString(), Scene);
    }

    [Fact]
    public void EverySceneIsReachedFromTheFirstByItsControls()
    {
        Host.Launch();
        // From the splash scene this walks through selection, Spa, Make-up, Dress-up and Ready.
        foreach (string control in new[] { "Play", "SpaSceneButton", "Next", "Next", "Next" })
        {
            Host.Press(control);
            Engine.Run(0.5f);
        }
        Assert.Equal(S.ReadyScene.ToString(), Scene);
        // Home asks first and Button1 confirms. The log's "Scene loaded: " prefix is 14
        // characters, which Substring(14) strips.
        Host.Press("Home");
        Host.Press("Button1");
        Engine.Step();
        Assert.Equal(new[] { "SplashScene", "SceneSelection", "SpaScene", "MakeUpScene", "DressUpScene", "ReadyScene", "SplashScene" },
            Engine.Log.Where(l => l.StartsWith("Scene loaded: ")).Select(l => l.Substring(14)));
    }

    [Fact]
    public void InSceneButtonsAskFirstAndAreGuardedAgainstDoubleTaps()
    {
        Host.Launch();
        Host.Load(S.DressUpScene);
        UIMenuHandler menu = UIMenuHandler.Instance;
        // Offline, RateUs shows the internet message, while MoreGames shows its own message.
        Host.Press("RateUs");
        Assert.Equal(PlayerManagment.InternetMessage, CustomPopUpScript.Instance.PopUpText.text);
        Host.Press("MoreGames");
        Assert.Equal(PlayerManagment.MoreGamesMessage, CustomPopUpScript.Instance.PopUpText.text);

        // After SetButtonClickEnable a Music press does nothing; ResetButtonClickPress makes
        // presses work again.
        CommonScript.Instance.SetButtonClickEnable();
        Host.Press("Music");
        Assert.False(SoundManager.Instance.IsMusicOff());
        CommonScript.Instance.ResetButtonClickPress();
        Host.Press("Music");
        Host.Press("Sound");
        Assert.True(SoundManager.Instance.IsMusicOff());
        Assert.Same(menu.BT_Music_Off, menu.Musictoggle.sprite);
        Assert.Same(menu.BT_Sound_Off, menu.Soundtoggle.sprite);
    }

    [Fact]
    public void TheScreenshotShowsThePreviewAndSavesTheScreen()
    {
        Host.Launch();
        Screen.width = 40; Screen.height = 60;
        Host.Load(S.DressUpScene);
        Host.Press("TakeScreenShot");
        // The shutter sound plays on the second audio source at press time.
        Assert.Equal("ScreenShot", SoundManager.Instance.GetComponents<AudioSource>()[1].played.Last().name);
        Engine.Run(0.2f);

        ScreenShotAndShare shot = ScreenShotAndShare.Instance;
        Assert.True(shot.ScreenShotPanel.activeSelf);
        // The preview's width equals the 40-pixel screen set above, and the PNG is written to
        // persistentDataPath.
        Assert.Equal(40, shot.ScreenShotImage.sprite.texture.width);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ScreenShot.png")));
        // Tap-to-close is disabled at first and enabled 1.5 s later.
        Assert.False(shot.TapClosePanel.GetComponent<UnityEngine.UI.Button>().enabled);
        Engine.Run(1.5f);
        Assert.True(shot.TapClosePanel.GetComponent<UnityEngine.UI.Button>().enabled);
    }
}

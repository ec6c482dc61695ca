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
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void MusicAndSoundSwitchesAreKeptAcrossRuns()
    {
        Host.Launch();
        SplashHandler menu = SplashHandler.Instance;
        Assert.Same(menu.BT_Music_On, menu.MusicBtnToggle.sprite);
        menu.UpdateMusicButtons(false);
        menu.UpdateMuteButtons(false);
        Assert.Same(menu.BT_Music_Off, menu.MusicBtnToggle.sprite);
        Assert.Same(menu.BT_Sound_Off, menu.SoundBtnToggle.sprite);
        Assert.False(SoundManager.Instance.GetComponents<AudioSource>()[0].isPlaying);

        Host.Launch(keepPrefs: true);
        menu = SplashHandler.Instance;
        Assert.Same(menu.BT_Music_Off, menu.MusicBtnToggle.sprite);
        Assert.Same(menu.BT_Sound_Off, menu.SoundBtnToggle.sprite);
        menu.UpdateMusicButtons(false);
        Assert.True(SoundManager.Instance.GetComponents<AudioSource>()[0].isPlaying);
    }

    [Fact]
    public void PlayClearsTheMakeUpLayersAndOpensTheSceneSelection()
    {
        Host.Launch();
        foreach (Sprite layer in Scenes.Layers) layer.texture.SetPixel(3, 3, Color.black);
        PlayerManagment.LensIndex = 2;

        SplashHandler.Instance.PlayButton();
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
        PlayerManagment.DressUpButtonSelectedIndex = 4;
        SplashHandler.Instance.SceneSelectionButton(S.DressUpScene.ToString());
        SplashHandler.Instance.SceneSelectionButton(S.MakeUpScene.ToString());
        Engine.Step();
        Assert.Equal(S.DressUpScene.ToString(), Scene);
        Assert.True(PlayerManagment.IsDressUpReset);
        Assert.False(PlayerManagment.IsMakeUpReset);
        Assert.Equal(0, PlayerManagment.DressUpButtonSelectedIndex);

        Host.Load(S.SceneSelection);
        SplashHandler.Instance.SceneSelectionButton(S.MakeUpScene.ToString());
        Assert.True(PlayerManagment.IsMakeUpReset);
        Engine.Step();
        Assert.Equal(S.MakeUpScene.ToString(), Scene);

        Host.Load(S.SceneSelection);
        SplashHandler.Instance.GoHomeButton();
        Engine.Step();
        Assert.Equal(S.SplashScene.ToString(), Scene);
        Assert.True(PlayerManagment.isRemovePopUpShow);
    }

    [Fact]
    public void TheSharedButtonRestoresOnIOSAndOpensFacebookOnAndroid()
    {
        Host.Launch();
        SplashHandler.Instance.ReStoreButton();
        Assert.Equal(PlayerManagment.FacebookPageLink, Application.OpenedUrls.Last());
        AndroidDevice.InstalledPackages.Add("com.facebook.katana");
        SplashHandler.Instance.FaceookButton();
        Assert.Equal(PlayerManagment.FbAppAndroidId, Application.OpenedUrls.Last());
        Assert.Same(SplashHandler.Instance.FacebookImage, SplashHandler.Instance.MenuFacebookRestore.sprite);

        Host.Launch(RuntimePlatform.IPhonePlayer, online: true);
        Assert.False(SplashHandler.Instance.FacebookButton.activeSelf);
        Engine.Run(1);
        Assert.True(SplashHandler.Instance.FacebookButton.activeSelf);
        SplashHandler.Instance.ReStoreButton();
        Engine.Step();
        Assert.Equal("Restore Successfully.", CustomPopUpScript.Instance.PopUpText.text);
    }

    [Fact]
    public void TheHomeRemoveAdsOfferComesOneTimeInThreeOffAndroid()
    {
        int offers = 0;
        for (int run = 0; run < 12; run++)
        {
            Host.Launch(RuntimePlatform.IPhonePlayer, online: true);
            DatabaseScript.SetData(K.KAppInstalledTime, DateTime.Now.AddDays(-20).Ticks.ToString());
            UnityEngine.Random.Source = new System.Random(run);
            SplashHandler.Instance.GoHomeButton();
            Engine.Step();
            if (PlayerManagment.NativeType == PlayerManagment.NativePopType.HomeRemoveAds) offers++;
        }
        Assert.InRange(offers, 1, 8);

        Host.Launch(online: true);
        DatabaseScript.SetData(K.KAppInstalledTime, DateTime.Now.AddDays(-20).Ticks.ToString());
        for (int run = 0; run < 6; run++)
        {
            SplashHandler.Instance.GoHomeButton();
            Engine.Step();
            Assert.NotEqual(PlayerManagment.NativePopType.HomeRemoveAds, PlayerManagment.NativeType);
        }
    }

    [Fact]
    public void TheSplashDollWearsALoadedOutfitAndBlinks()
    {
        Host.Launch(seconds: 0.05f);
        SplashSceneDollHandler doll = UnityEngine.Object.FindObjectOfType<SplashSceneDollHandler>();
        Assert.Contains(doll.Dress.sprite, doll.dollcloth.Select(c => c.Dress));
        Assert.Same(doll.RLens.sprite, doll.LLens.sprite);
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
        Host.Load(S.DressUpScene);
        Animator panel = UIMenuHandler.Instance.MenuOpenButton.GetComponent<Animator>();
        Assert.Equal(new[] { "UIMenu_Panel_Close" }, panel.played);
        Assert.Equal(0.5f, panel.speed);
        UIMenuHandler.Instance.MenuOpenClick();
        Assert.Equal(1.2f, panel.speed);
        UIMenuHandler.Instance.MenuCloseClick();
        Assert.Equal(2, panel.played.Count);

        PlayerManagment.LensIndex = 3;
        UIMenuHandler.Instance.NextButtonClick(S.MakeUpScene.ToString());
        Assert.True(PlayerManagment.IsMakeUpReset);
        Assert.Equal(-1, PlayerManagment.LensIndex);
        Engine.Step();
        Assert.Equal(S.MakeUpScene.ToString(), Scene);

        UIMenuHandler.Instance.PrivousButtonClick(S.SpaScene.ToString());
        Assert.True(PlayerManagment.IsPrivousSceneLoad);
        Assert.False(PlayerManagment.IsMakeUpReset || PlayerManagment.IsSpaReset || PlayerManagment.IsDressUpReset);
        Engine.Step();
        Assert.Equal(S.SpaScene.ToString(), Scene);
    }

    [Fact]
    public void InSceneButtonsAskFirstAndAreGuardedAgainstDoubleTaps()
    {
        Host.Launch();
        Host.Load(S.DressUpScene);
        UIMenuHandler menu = UIMenuHandler.Instance;
        menu.RateUsButtonClick();
        Assert.Equal(PlayerManagment.InternetMessage, CustomPopUpScript.Instance.PopUpText.text);
        menu.MoreGamesButtonClick();
        Assert.Equal(PlayerManagment.MoreGamesMessage, CustomPopUpScript.Instance.PopUpText.text);

        CommonScript.Instance.SetButtonClickEnable();
        menu.MusicButtonClick(false);
        Assert.False(SoundManager.Instance.IsMusicOff());
        CommonScript.Instance.ResetButtonClickPress();
        menu.MusicButtonClick(false);
        menu.SoundButtonClick(false);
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
        UIMenuHandler.Instance.ScreenShotButtonClick();
        Assert.Equal("ScreenShot", SoundManager.Instance.GetComponents<AudioSource>()[1].played.Last().name);
        Engine.Run(0.2f);

        ScreenShotAndShare shot = ScreenShotAndShare.Instance;
        Assert.True(shot.ScreenShotPanel.activeSelf);
        Assert.Equal(40, shot.ScreenShotImage.sprite.texture.width);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ScreenShot.png")));
        Assert.False(shot.TapClosePanel.GetComponent<UnityEngine.UI.Button>().enabled);
        Engine.Run(1.5f);
        Assert.True(shot.TapClosePanel.GetComponent<UnityEngine.UI.Button>().enabled);
    }
}

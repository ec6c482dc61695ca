/*
 * Drives the Dress-up scene and the Ready scene through the helper Host and checks the doll's
 * parts, the saved choice indexes in PlayerManagment and the ad and share effects. The Dress-up
 * tests press category and item buttons and then advance the engine clock, because a chosen item
 * reaches the doll only after a flight. The Ready tests set the choice indexes before the scene
 * loads, since the scene reads them on load. Touch and pointer state is set by hand and applied
 * one frame at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using K = PhoenixDatabaseKey.DatabaseKey;
using S = PlayerManagment.SceneNames;

/// <summary>J15 Dress-up and J16 Ready scenes.</summary>
public class DollTests
{
    static DollClothChanger Doll { get { return DollClothChanger.Instance; } }

    /// <summary>
    /// A reset flag set before loading starts the scene with no choices carried over.
    /// </summary>
    static void DressUpScene(bool online = false)
    {
        Host.Launch(online: online);
        PlayerManagment.IsDressUpReset = true;
        Host.Load(S.DressUpScene);
    }

    /// <summary>The player opens a category and taps one of its items.</summary>
    static void Choose(string category, int item)
    {
        Host.Press(category + "Category");
        // One frame lets the category's panel open before its item button is looked up by name.
        Engine.Step();
        Host.Press(category + "Button" + item);
    }

    [Fact]
    public void AChosenDressFliesToTheDollAndSparkles()
    {
        DressUpScene();
        Assert.Equal(0, PlayerManagment.dressIndx);
        Host.Press("DressButton2");
        // The pressed dress appears first as a single child under DressBasement; dressIndx stays 0
        // until it arrives.
        Assert.Equal(1, Doll.DressBasement.transform.childCount);
        Choose("Hair", 1);
        // While that item is still on its way, a hair choice is ignored and hairIndx keeps 0.
        Assert.Equal(0, PlayerManagment.hairIndx);

        // After a second the flight is over: the sprite is dressArray[2], the sparkle child has
        // played once, the change flag is cleared, the flying copy is gone and the second audio
        // source has played "Particle".
        Engine.Run(1);
        Assert.Same(ArrayManager.Instance.dressArray[2], Doll.Dress.sprite);
        Assert.Equal(1, Doll.Dress.transform.GetChild(0).GetComponent<ParticleSystem>().plays);
        Assert.False(PlayerManagment.IsItemChange);
        Assert.Equal(0, Doll.DressBasement.transform.childCount);
        Assert.Equal("Particle", SoundManager.Instance.GetComponents<AudioSource>()[1].played.Last().name);

        // Choosing the dress the doll already wears starts no new flight.
        Choose("Dress", 2);
        Assert.Equal(0, Doll.DressBasement.transform.childCount);
    }

    [Fact]
    public void EveryCategoryDressesItsPartAndIndexZeroHidesTheSparkle()
    {
        DressUpScene();
        // Each tuple pairs the name used to build the control names with the doll image it changes
        // and the sprite array it draws from.
        var changes = new List<Tuple<string, Image, Sprite[]>>
        {
            Tuple.Create("NeckLess", Doll.NeckLess, ArrayManager.Instance.necklessArray),
            Tuple.Create("Bindi", Doll.Bindi, ArrayManager.Instance.BindiArray),
            Tuple.Create("NoseRing", Doll.NoseRing, ArrayManager.Instance.NoseRingArray),
            Tuple.Create("Tika", Doll.Tika, ArrayManager.Instance.TikaArray),
            Tuple.Create("Earring", Doll.Earring, ArrayManager.Instance.earringArray),
            Tuple.Create("Back", Doll.Back, ArrayManager.Instance.backArray),
            Tuple.Create("Bangles", Doll.Bangles, ArrayManager.Instance.banglesArray),
            Tuple.Create("WaistBand", Doll.WaistBand, ArrayManager.Instance.waistbandArray),
        };
        foreach (var change in changes)
        {
            // Item 3 of each category must end on that array's sprite [3], with the sparkle child
            // left active.
            Choose(change.Item1, 3);
            Engine.Run(1);
            Assert.Same(change.Item3[3], change.Item2.sprite);
            Assert.True(change.Item2.transform.GetChild(0).gameObject.activeSelf);
        }
        // Index 0 leaves the sparkle child hidden.
        Choose("Bindi", 0);
        Engine.Run(1);
        Assert.False(Doll.Bindi.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ChoicesAreKeptAcrossScenesAndResetOnRequest()
    {
        DressUpScene();
        Choose("Tika", 4);
        Engine.Run(1);
        // Going to the next scene and back must keep the Tika choice. The Lip image must show
        // Scenes.Layers[3], the layer the Make-up scene paints.
        Host.Press("Next");
        Engine.Step();
        Host.Press("Previous");
        Engine.Run(0.2f);
        Assert.Same(ArrayManager.Instance.TikaArray[4], Doll.Tika.sprite);
        Assert.Same(Scenes.Layers[3], UnityEngine.Object.FindObjectOfType<SetMakeUpHandler>().Lip.sprite);

        // Only with the reset flag set does reloading clear the Tika index, to -1.
        PlayerManagment.IsDressUpReset = true;
        Host.Load(S.DressUpScene);
        Assert.Equal(-1, PlayerManagment.TikaIndx);
    }

    [Fact]
    public void TheRatingGateStopsDressAndHairButNotAccessories()
    {
        DressUpScene();
        // When the stored install time is sixteen days ago, dress and hair taps are refused and
        // show the rating message, while a Bindi tap still sets its index.
        DatabaseScript.SetData(K.KAppInstalledTime, DateTime.Now.AddDays(-16).Ticks.ToString());
        Host.Press("DressButton2");
        Choose("Hair", 2);
        Assert.Equal(0, PlayerManagment.dressIndx);
        Assert.Equal(0, PlayerManagment.hairIndx);
        Assert.Equal(PlayerManagment.RatingMessage, CustomPopUpScript.Instance.PopUpText.text);
        Choose("Bindi", 2);
        Assert.Equal(2, PlayerManagment.BindiIndx);
    }

    [Fact]
    public void ACategoryButtonOpensItsPanelAndScrollsIt()
    {
        DressUpScene();
        BottomToolSelection tools = BottomToolSelection.Instance;
        // On entry only panel 0 is expected to be open.
        Assert.True(tools.InventoryPanelSelection[0].activeSelf);
        Host.Press("NoseRingCategory");
        // NoseRing is panel 4. After a second it is the only active panel and the selected index
        // is 4. Its scrollbar has reached about 1 and the scroll flag is off. The bound is 0.99999
        // rather than exactly 1 because the scroll eases toward its end.
        Engine.Run(1);
        Assert.True(tools.InventoryPanelSelection[4].activeSelf);
        Assert.Equal(1, tools.InventoryPanelSelection.Count(p => p.activeSelf));
        Assert.Equal(4, PlayerManagment.DressUpButtonSelectedIndex);
        Assert.True(tools.InventoryPanelScroll[4].value >= 0.99999f);
        Assert.False(PlayerManagment.IsScrolllerp);
    }

    static void ReadyScene(bool online = false, int lens = -1)
    {
        Host.Launch(online: online);
        PlayerManagment.dressIndx = 1;
        PlayerManagment.BindiIndx = 2;
        // A lens index of -1 means no lens, so the right lens stays hidden in the first Ready
        // test.
        PlayerManagment.LensIndex = lens;
        Host.Load(S.ReadyScene);
    }

    [Fact]
    public void TheFinishedDollShowsEveryChoice()
    {
        // Online, the cross-promo image is enabled after half a second.
        ReadyScene(online: true);
        SetAllImageToDoll doll = UnityEngine.Object.FindObjectOfType<SetAllImageToDoll>();
        Assert.Same(ArrayManager.Instance.dressArray[1], doll.dress.sprite);
        Assert.Same(ArrayManager.Instance.BindiArray[2], doll.Bindi.sprite);
        Assert.Same(Scenes.Layers[3], doll.lip.sprite);
        Assert.False(doll.rLens.gameObject.activeSelf);
        Engine.Run(0.5f);
        Assert.True(PhoenixCrossPromo.Instance.rawImage.enabled);

        // With lens 4 the left lens shows LensArray[4].
        ReadyScene(lens: 4);
        doll = UnityEngine.Object.FindObjectOfType<SetAllImageToDoll>();
        Assert.Same(ArrayManager.Instance.LensArray[4], doll.lLens.sprite);
    }

    /// <summary>
    /// The touches last for exactly one frame step.
    /// </summary>
    static void Touch(params Touch[] touches) { Input.touches = touches; Engine.Step(); }

    [Fact]
    public void TheDollPansWithOneFingerAndZoomsWithTwoWithinLimits()
    {
        ReadyScene();
        PinchZoomPan zoom = PinchZoomPan.Instance;
        Vector3 start = zoom.transform.localPosition;
        // A touch without the pointer held over the doll does not pan it.
        Touch(new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(100, 100) });
        Assert.Equal(start, zoom.transform.localPosition);

        // With the pointer held on the doll, a one-finger move of deltaPosition (10, 5) shifts its
        // local position by exactly (10, 5).
        Host.Pointer(zoom.transform.position, true);
        Touch(new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(100, 100) });
        Touch(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(110, 105), deltaPosition = new Vector2(10, 5) });
        Assert.Equal(start + new Vector3(10, 5, 0), zoom.transform.localPosition);

        // Two fingers move 100 apart on each side for 20 frames. The scale stops at 1.5 times
        // ResoluationWiseSet's scal, checked to four decimals.
        for (int i = 0; i < 20; i++)
            Touch(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(0, 0), deltaPosition = new Vector2(-100, 0) },
                  new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(800, 0), deltaPosition = new Vector2(100, 0) });
        float max = 1.5f * ResoluationWiseSet.Instance.scal;
        Assert.Equal(max, zoom.ZoomImage.localScale.x, 4);

        // After release a move leaves the position where the earlier pan put it.
        Host.Pointer(zoom.transform.position, false);
        Touch(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(110, 105), deltaPosition = new Vector2(10, 5) });
        Assert.Equal(start + new Vector3(10, 5, 0), zoom.transform.localPosition);

        // With zoom disabled, even a held pointer does not pan.
        PlayerManagment.isZoomEnable = false;
        Host.Pointer(zoom.transform.position, true);
        Touch(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(110, 105), deltaPosition = new Vector2(10, 5) });
        Assert.Equal(start + new Vector3(10, 5, 0), zoom.transform.localPosition);
    }

    [Fact]
    public void TheBackgroundCyclesWithItsParticles()
    {
        ReadyScene();
        BackGroundChange background = UnityEngine.Object.FindObjectOfType<BackGroundChange>();
        // Each press steps the background 1, 2 and then back to 0. Exactly one particle object is
        // active, the one with the background's index.
        foreach (int expected in new[] { 1, 2, 0 })
        {
            Host.Press("BackgroundButton");
            Assert.Same(background.BackGround[expected], background.BGImage.sprite);
            Assert.Equal(expected, Array.FindIndex(background._particle, p => p.activeSelf));
            Assert.Single(background._particle, p => p.activeSelf);
        }
    }

    [Fact]
    public void TheReadyScreenshotHidesTheAdsThenSharesAndBringsThemBack()
    {
        Host.Launch(online: true);
        // A small screen keeps the captured texture small.
        Screen.width = 40; Screen.height = 60;
        Host.Load(S.ReadyScene);
        // The banner count is taken first, so the end can check for exactly one new banner.
        int banners = GoogleMobileAds.Api.StandIn.Banners.Count;
        Assert.True(GoogleAdsScript.bannerView.Shown);

        // At press time the banner is destroyed, the canvas switches to ScreenSpaceCamera and the
        // promo is hidden. After 0.2 s the preview is shown, the promo is back and zoom is off.
        Host.Press("TakeScreenShot");
        Assert.True(GoogleAdsScript.bannerView.Destroyed);
        Assert.Equal(RenderMode.ScreenSpaceCamera, PinchZoomPan.Instance.canvas.renderMode);
        Assert.False(ScreenShotAndShare.Instance.PhoenixPromo.activeSelf);
        Engine.Run(0.2f);
        Assert.True(ScreenShotAndShare.Instance.ScreenShotPanel.activeSelf);
        Assert.True(ScreenShotAndShare.Instance.PhoenixPromo.activeSelf);
        Assert.False(PlayerManagment.isZoomEnable);

        Host.Press("Share");
        // Share starts exactly one Android activity, and its text names the saved file and the
        // share message.
        string intent = AndroidDevice.StartedActivities.Single().ToString();
        Assert.Contains("ScreenShot.png", intent);
        Assert.Contains(PlayerManagment.shareMsgAndroid, intent);

        // The close control stays disabled for a while after the capture, and Press skips a
        // disabled button, so the test waits first.
        Engine.Run(1.5f);
        Host.Press("TapToClose");
        Assert.False(ScreenShotAndShare.Instance.ScreenShotPanel.activeSelf);
        Assert.True(PlayerManagment.isZoomEnable);
        Assert.Equal(RenderMode.ScreenSpaceOverlay, PinchZoomPan.Instance.canvas.renderMode);
        // Closing restores zoom and overlay mode and creates one new banner at the bottom.
        Assert.Equal(banners + 1, GoogleMobileAds.Api.StandIn.Banners.Count);
        Assert.Equal(GoogleMobileAds.Api.AdPosition.Bottom, GoogleMobileAds.Api.StandIn.Banners.Last().Position);
    }
}

// What the scenes hold, as the scene files would: the objects, their scripts and the references
// between them, with blank placeholder art.
using System;
using AlneZo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Links each scene name to the method that builds it. The names come from the same enum's
    /// ToString calls that the loaders use, so registering and loading use identical strings.
    /// </summary>
    public static void RegisterAll()
    {
        SceneManager.Register(PlayerManagment.SceneNames.SplashScene.ToString(), SplashScene);
        SceneManager.Register(PlayerManagment.SceneNames.SceneSelection.ToString(), SceneSelection);
        SceneManager.Register(PlayerManagment.SceneNames.SpaScene.ToString(), SpaScene);
        SceneManager.Register(PlayerManagment.SceneNames.MakeUpScene.ToString(), MakeUpScene);
        SceneManager.Register(PlayerManagment.SceneNames.DressUpScene.ToString(), DressUpScene);
        SceneManager.Register(PlayerManagment.SceneNames.ReadyScene.ToString(), ReadyScene);
    }

    /// <summary>A canvas object with the given components.</summary>
    public static GameObject UI(string name, Transform parent, params Type[] components)
    {
        // Every UI object gets a RectTransform when it is created, before its other components are
        // added in the given order.
        var go = new GameObject(name, typeof(RectTransform));
        foreach (Type t in components) go.AddComponent(t);
        // Passing false to SetParent keeps the local values, so later At calls are relative to the
        // parent. With a null parent the object stays at the root.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>Blank placeholder art.</summary>
    public static Sprite Blank(int width = 4, int height = 4)
    {
        // The texture has the requested size, and the sprite covers all of it with a centred
        // pivot.
        var t = new Texture2D(width, height);
        return Sprite.Create(t, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>The canvas, centred on the screen.</summary>
    public static Transform Canvas()
    {
        // Each call makes its own camera tagged "MainCamera", one per scene that calls it.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        GameObject canvas = UI("Canvas", null, typeof(Canvas));
        // Sizes are ints, so the centre truncates. For example, a 1081-pixel width gives x = 540.
        canvas.transform.localPosition = new Vector3(Screen.width / 2, Screen.height / 2);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas.transform;
    }

    /// <summary>A button on the object, wired to its handler as the scene file's onClick entries are.</summary>
    public static GameObject Wire(GameObject go, params UnityAction[] clicks)
    {
        // An existing Button is reused, so a second Wire call on the same object adds its
        // listeners to that one button.
        Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        // The listeners run in the order given. For example, the pop-up buttons play their click
        // sound before the handler runs.
        foreach (UnityAction click in clicks) button.onClick.AddListener(click);
        return go;
    }

    public static GameObject Control(string name, Transform parent, params UnityAction[] clicks)
    {
        // A Control is an Image with a Button, wired to the given handlers.
        return Wire(UI(name, parent, typeof(Image)), clicks);
    }

    /// <summary>A press-and-release control: a pointer trigger with its down and up entries.</summary>
    public static GameObject Trigger(GameObject go, UnityAction down, UnityAction up)
    {
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        // This adds one PointerDown entry and one PointerUp entry.
        foreach (var pair in new[] { Tuple.Create(EventTriggerType.PointerDown, down), Tuple.Create(EventTriggerType.PointerUp, up) })
        {
            var entry = new EventTrigger.Entry { eventID = pair.Item1 };
            // The event data is ignored, and each entry calls its own action.
            entry.callback.AddListener(data => pair.Item2());
            trigger.triggers.Add(entry);
        }
        return go;
    }

    public static Text Label(string name, Transform parent) { return UI(name, parent, typeof(Text)).GetComponent<Text>(); }

    public static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = UI(name, parent, typeof(Image));
        // Panels start inactive. Program, for example, reads the pop-up panel's activeSelf to tell
        // when a pop-up is showing.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>The first scene's objects that stay for the whole run.</summary>
    public static void Services()
    {
        // These service components all sit on one root object named "Services".
        var services = new GameObject("Services");
        services.AddComponent<PhoenixAds>();
        services.AddComponent<PhoenixIAPManager>();
        services.AddComponent<PhoenixAndroidPermission>();
        services.AddComponent<PhoenixNotification>();
        services.AddComponent<PhoenixNativeSystem>();
        services.AddComponent<MarketingScript>();
        // One Facebook ads object for the run: it keeps its ad objects in instance fields.
        if (FacebookAdsScript.Instance == null)
        {
            FacebookAdsScript facebook = services.AddComponent<FacebookAdsScript>();
            // The banner object becomes a child of the services object.
            facebook.BannerAdsGameObject = new GameObject("FacebookBanner");
            facebook.BannerAdsGameObject.transform.SetParent(services.transform);
        }

        var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        // Every sound slot gets an empty clip that differs only by its name.
        sound.BackgroundMusic = new AudioClip { name = "Music" };
        sound.buttonSound = new AudioClip { name = "Button" };
        sound.ParticleSound = new AudioClip { name = "Particle" };
        sound.WaterShowerSound = new AudioClip { name = "Shower" };
        sound.SteamWaterSound = new AudioClip { name = "Steam" };
        sound.ScreenShotSound = new AudioClip { name = "ScreenShot" };
        sound.EyeBrowSound = new AudioClip { name = "EyeBrow" };

        ArrayManager arrays = new GameObject("ArrayManager").AddComponent<ArrayManager>();
        // Each of the fifteen arrays holds six 4x4 sprites.
        arrays.dressArray = Art(6); arrays.hairArray = Art(6); arrays.necklessArray = Art(6); arrays.BindiArray = Art(6);
        arrays.NoseRingArray = Art(6); arrays.TikaArray = Art(6); arrays.backArray = Art(6); arrays.banglesArray = Art(6);
        arrays.waistbandArray = Art(6); arrays.earringArray = Art(6); arrays.LensArray = Art(6); arrays.ChicksArray = Art(6);
        arrays.EyeBackArray = Art(6); arrays.EyeLinerArray = Art(6); arrays.LipStickArray = Art(6);
    }

    /// <summary>Every scene's camera, canvas, ads, HUD and pop-ups.</summary>
    public static Transform SceneUI()
    {
        // The canvas is made first, so the camera and canvas exist before the scene's scripts and
        // panels are added.
        Transform canvas = Canvas();
        var scene = new GameObject("SceneScripts");
        scene.AddComponent<CommonScript>();
        scene.AddComponent<PhoenixIAPSystem>();
        scene.AddComponent<VersionUpdater>();
        scene.AddComponent<GoogleAdsScript>();
        scene.AddComponent<NativeSharehandler>();
        scene.AddComponent<AndroidBackButtonHandler>();

        HudScript hud = UI("Hud", canvas, typeof(HudScript)).GetComponent<HudScript>();
        hud.HudPanel = UI("HudPanel", hud.transform, typeof(Image));

        // Program reads this pop-up's panel, title and message to print each pop-up.
        CustomPopUpScript popUp = UI("CustomPopUp", canvas, typeof(CustomPopUpScript)).GetComponent<CustomPopUpScript>();
        popUp.GameCustomPopupPanel = Panel("CustomPopupPanel", popUp.transform);
        popUp.TitleText = Label("Title", popUp.GameCustomPopupPanel.transform);
        popUp.PopUpText = Label("Message", popUp.GameCustomPopupPanel.transform);
        popUp.PopUpButtons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // `param` is declared inside the loop, so the three buttons pass "0", "1" and "2".
            string param = i.ToString();
            // Each pop-up button plays the click sound first, then calls CustomPopUpButtonClick.
            popUp.PopUpButtons[i] = Control("Button" + i, popUp.GameCustomPopupPanel.transform, popUp.ButtonClickSound, () => popUp.CustomPopUpButtonClick(param));
            Label("Text", popUp.PopUpButtons[i].transform);
        }
        Control("PopUpClose", popUp.GameCustomPopupPanel.transform, popUp.ButtonClickSound, popUp.CustomPopUpClose);

        PhoenixAdblock adblock = UI("PhoenixAdblock", canvas, typeof(PhoenixAdblock)).GetComponent<PhoenixAdblock>();
        // Both adblock panels start inactive and each has its own labels and buttons.
        adblock.PhoenixAdblockPanel = Panel("AdblockPanel", adblock.transform);
        adblock.OrTopText = Label("Top", adblock.PhoenixAdblockPanel.transform);
        adblock.OrBottomtext = Label("Bottom", adblock.PhoenixAdblockPanel.transform);
        Control("AdblockRemoveAds", adblock.PhoenixAdblockPanel.transform, adblock.RemoveAdsButton);
        Control("AdblockClose", adblock.PhoenixAdblockPanel.transform, adblock.CloseButton);

        PhoenixAdblockActivated activated = UI("PhoenixAdblockActivated", canvas, typeof(PhoenixAdblockActivated)).GetComponent<PhoenixAdblockActivated>();
        activated.PhoenixAdblockPanel = Panel("AdblockActivatedPanel", activated.transform);
        activated.OrToptext = Label("Top", activated.PhoenixAdblockPanel.transform);
        activated.OrBottomtext = Label("Bottom", activated.PhoenixAdblockPanel.transform);
        Control("AdblockActivatedRemoveAds", activated.PhoenixAdblockPanel.transform, activated.RemoveAdsButton);
        Control("AdblockActivatedClose", activated.PhoenixAdblockPanel.transform, activated.CloseButton);
        return canvas;
    }

    public static Sprite[] Art(int count, int size = 4)
    {
        var art = new Sprite[count];
        // Each sprite is size × size; the default size is 4.
        for (int i = 0; i < count; i++) art[i] = Blank(size, size);
        return art;
    }

    public static PhoenixCrossPromo CrossPromo(Transform canvas)
    {
        // The promo is built at the root, given its script, and only then parented to the canvas.
        GameObject promoObject = UI("CrossPromo", null, typeof(Image), typeof(Button));
        var promo = promoObject.AddComponent<PhoenixCrossPromo>();
        promoObject.transform.SetParent(canvas, false);
        promo.rawImage = UI("Icon", promoObject.transform, typeof(RawImage)).GetComponent<RawImage>();
        promo.playNowText = Label("PlayNow", promoObject.transform);
        promo.GameNameText = Label("GameName", promoObject.transform);
        promo.GamePadImage = UI("GamePad", promoObject.transform, typeof(Image));
        promo.GameAdsLabes = new[] { UI("AdLabel", promoObject.transform, typeof(Text)) };
        // The adjusted object is a separate canvas child, outside the promo's hierarchy.
        promo.AdjustmentObject = new[] { UI("MovedByPromo", canvas, typeof(Image)) };
        // UpdatePos is an offset of 120 on y.
        promo.UpdatePos = new Vector3(0, 120, 0);
        promo.GetComponent<Button>().onClick.AddListener(promo.PromoClick);
        Control("PromoInfo", promoObject.transform, promo.GameAdsInfoButton);
        return promo;
    }

    /// <summary>
    /// The in-scene menu of the Spa, Make-up, Dress-up and Ready scenes; previous and next name
    /// the scenes on either side (none after the last).
    /// </summary>
    public static UIMenuHandler InSceneMenu(Transform canvas, string previous, string next)
    {
        UIMenuHandler menu = UI("UIMenu", canvas, typeof(UIMenuHandler)).GetComponent<UIMenuHandler>();
        Control("MenuOpen", menu.transform, menu.MenuOpenClick);
        // MenuOpenButton holds the animated panel that contains the other menu buttons, not the
        // "MenuOpen" button.
        menu.MenuOpenButton = UI("MenuPanel", menu.transform, typeof(Image), typeof(Animator));
        Transform panel = menu.MenuOpenButton.transform;
        menu.Musictoggle = Control("Music", panel, () => menu.MusicButtonClick(false)).GetComponent<Image>();
        menu.Soundtoggle = Control("Sound", panel, () => menu.SoundButtonClick(false)).GetComponent<Image>();
        menu.BT_Music_On = Blank(); menu.BT_Music_Off = Blank(); menu.BT_Sound_On = Blank(); menu.BT_Sound_Off = Blank();
        // The name is read once, while the menu is built, so Reset passes the scene that was
        // active at that moment.
        string scene = SceneManager.GetActiveScene().name;
        Control("MenuClose", panel, menu.MenuCloseClick);
        Control("Previous", panel, () => menu.PrivousButtonClick(previous));
        // A null `next` leaves out the Next button.
        if (next != null) Control("Next", panel, () => menu.NextButtonClick(next));
        Control("Home", panel, menu.HomeButtonClick);
        Control("Reset", panel, () => menu.ResetButtonClick(scene));
        Control("MoreGames", panel, menu.MoreGamesButtonClick);
        Control("RateUs", panel, menu.RateUsButtonClick);
        Control("TakeScreenShot", panel, menu.ScreenShotButtonClick);

        ScreenShotAndShare shot = UI("ScreenShot", canvas, typeof(ScreenShotAndShare)).GetComponent<ScreenShotAndShare>();
        shot.ScreenShotPanel = Panel("ScreenShotPanel", shot.transform);
        shot.ScreenShotImage = UI("Preview", shot.ScreenShotPanel.transform, typeof(Image)).GetComponent<Image>();
        shot.TapClosePanel = Control("TapToClose", shot.ScreenShotPanel.transform, shot.CloseSSPanel);
        Control("Share", shot.ScreenShotPanel.transform, shot.TaptoShare);
        shot.MenuPanel = menu.MenuOpenButton;
        // The screenshot script gets the menu panel and the music and sound toggles.
        shot.CloseOtherBtn = new[] { menu.Musictoggle.gameObject, menu.Soundtoggle.gameObject };
        return menu;
    }

    /// <summary>
    /// Builds the first scene. The run-long services are built before this scene's UI.
    /// </summary>
    public static void SplashScene()
    {
        Services();
        Transform canvas = SceneUI();
        new GameObject("API").AddComponent<APIScript>();
        // The splash promo is not kept here; only the Ready scene passes its promo to the
        // screenshot script.
        CrossPromo(canvas);
        SplashHandler menu = Menu(canvas);
        Control("Play", menu.transform, menu.PlayButton);

        SplashSceneDollHandler doll = UI("Doll", canvas, typeof(SplashSceneDollHandler)).GetComponent<SplashSceneDollHandler>();
        doll.Eye = UI("Eye", doll.transform, typeof(Image));
        doll.Eye.SetActive(false);
        doll.Dress = Part("Dress", doll); doll.Hair = Part("Hair", doll); doll.NeckLess = Part("NeckLess", doll);
        doll.Bindi = Part("Bindi", doll); doll.Nosering = Part("Nosering", doll); doll.Tika = Part("Tika", doll);
        doll.Back = Part("Back", doll); doll.Earring = Part("Earring", doll); doll.RLens = Part("RLens", doll);
        doll.LLens = Part("LLens", doll); doll.Chicks = Part("Chicks", doll); doll.EyeBack = Part("EyeBack", doll);
        doll.Lipstick = Part("Lipstick", doll);
        // The doll has three outfits. Each outfit fills every slot with a blank sprite.
        doll.dollcloth = new DollCloth[3];
        for (int i = 0; i < doll.dollcloth.Length; i++)
            doll.dollcloth[i] = new DollCloth
            {
                SequenceName = "Outfit" + i, Dress = Blank(), Hair = Blank(), Neckless = Blank(), Bindi = Blank(), Nosering = Blank(),
                Tika = Blank(), Back = Blank(), Earring = Blank(), Lens = Blank(), Chicks = Blank(), Lips = Blank(), Eyeback = Blank()
            };

        OurStoreScript store = UI("OurStore", canvas, typeof(OurStoreScript)).GetComponent<OurStoreScript>();
        store.GameButton = Control("GameButton", store.transform, store.ButtonClicked);
        store.GameNameText = Label("GameName", store.GameButton.transform);
        store.ViewImg = UI("View", store.GameButton.transform, typeof(Image)).GetComponent<Image>();
        // The store's game button starts inactive.
        store.GameButton.SetActive(false);
    }

    /// <summary>The scene selection: the main menu's scene buttons and Go Home.</summary>
    public static void SceneSelection()
    {
        SplashHandler menu = Menu(SceneUI());
        // Each scene button is named after the scene, for example "SpaSceneButton". The foreach
        // variable is a fresh copy each time, so every button passes its own scene name.
        foreach (PlayerManagment.SceneNames scene in new[] { PlayerManagment.SceneNames.SpaScene, PlayerManagment.SceneNames.MakeUpScene,
            PlayerManagment.SceneNames.DressUpScene, PlayerManagment.SceneNames.ReadyScene })
            Control(scene + "Button", menu.transform, () => menu.SceneSelectionButton(scene.ToString()));
        Control("GoHome", menu.transform, menu.GoHomeButton);
    }

    /// <summary>The main menu's buttons, toggles and the make-up layers that Play clears.</summary>
    public static SplashHandler Menu(Transform canvas)
    {
        SplashHandler menu = UI("Menu", canvas, typeof(SplashHandler)).GetComponent<SplashHandler>();
        // Both toggles pass false to their update handlers.
        menu.MusicBtnToggle = Control("Music", menu.transform, () => menu.UpdateMusicButtons(false)).GetComponent<Image>();
        menu.SoundBtnToggle = Control("Sound", menu.transform, () => menu.UpdateMuteButtons(false)).GetComponent<Image>();
        menu.BT_Music_On = Blank(); menu.BT_Music_Off = Blank(); menu.BT_Sound_On = Blank(); menu.BT_Sound_Off = Blank();
        menu.FacebookButton = UI("Facebook", menu.transform, typeof(Image), typeof(FacebookLike));
        FacebookLike like = menu.FacebookButton.GetComponent<FacebookLike>();
        // The Facebook button plays its click sound, then runs FaceookButton.
        Wire(menu.FacebookButton, like.ButtonClickSound, like.FaceookButton);
        menu.MenuFacebookRestore = Control("FacebookRestore", menu.transform, menu.ReStoreButton).GetComponent<Image>();
        menu.FacebookImage = Blank(); menu.RestoreImage = Blank();
        Control("RateUs", menu.transform, menu.RateUsButton);
        Control("MoreGames", menu.transform, menu.MoreGameButton);
        Control("RemoveAds", menu.transform, menu.RemoveAdsButton);
        Control("Share", menu.transform, menu.ShareApp);
        // The menu gets the same four shared layers that the make-up and doll scripts use.
        menu.ChicksSprite = Layers[0]; menu.EyeShadowSprite = Layers[1]; menu.EyeLinerSprite = Layers[2]; menu.LipstickSprite = Layers[3];
        return menu;
    }

    /// <summary>
    /// The make-up layers (chicks, eye shadow, eye liner, lipstick): art assets whose textures the
    /// game paints on, so they outlive the scenes.
    /// </summary>
    public static readonly Sprite[] Layers = { Blank(64, 64), Blank(64, 64), Blank(64, 64), Blank(64, 64) };

    /// <summary>
    /// Adds a bare Image part under the splash doll.
    /// </summary>
    static Image Part(string name, SplashSceneDollHandler doll) { return UI(name, doll.transform, typeof(Image)).GetComponent<Image>(); }
}

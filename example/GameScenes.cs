// The Spa, Make-up, Dress-up and Ready scenes. The drawing scripts take a tool's anchored position
// as the screen point they paint at, so the tools are anchored at the canvas's bottom-left corner.
using System;
using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Names = PlayerManagment.SceneNames;

public static partial class Scenes
{
    /// <summary>
    /// Sets the local position, which is measured from the parent's origin, and always puts z at 0.
    /// For a canvas child, (0, 0) is the screen centre, because Canvas() places the canvas there.
    /// It returns the transform so that callers can chain the call or cast it, as Rest does.
    /// </summary>
    static Transform At(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go.transform;
    }

    /// <summary>A painted layer with the size of its texture; its pivot is its bottom-left pixel.</summary>
    static Image Layer(string name, Transform canvas, Sprite sprite)
    {
        // UI always gives the object a RectTransform, so the Image's rectTransform exists. The
        // sprite must not be null, because the size is read from its texture.
        Image image = UI(name, canvas, typeof(Image)).GetComponent<Image>();
        image.sprite = sprite;
        // This sets the rect's pivot, not the sprite's pivot. Blank gives sprites a centred pivot,
        // but the layer is laid out from its bottom-left corner.
        image.rectTransform.pivot = Vector2.zero;
        // The rect takes the texture's pixel size, so one layer unit covers one texel. For
        // example, a 64x64 entry of Layers gives a 64x64 rect.
        image.rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        return image;
    }

    /// <summary>A tool that rests in the tray: its first child is the tip or the effect.</summary>
    static GameObject Tool(string name, Transform canvas, string tag, params Type[] components)
    {
        // The components are always Image, InventoryTool and BoxCollider first, then any extra
        // types in the given order. UI adds them in that order and parents the tool to the canvas
        // before it returns.
        GameObject tool = UI(name, canvas, new[] { typeof(Image), typeof(InventoryTool), typeof(BoxCollider) }.Concat(components).ToArray());
        tool.tag = tag;
        // Corner anchors the tool at the canvas's bottom-left corner, and each tool is 40x40.
        Corner(tool).sizeDelta = new Vector2(40, 40);
        // The tool has no children yet, so this inactive "Tip" becomes its first child.
        UI("Tip", tool.transform, typeof(Image)).SetActive(false);
        // The x spacing comes from canvas.childCount, which already counts this tool and every
        // object built on the canvas earlier. The order of the Tool calls therefore sets their
        // order in the tray. For example, with 12 canvas children x = -Screen.width/2 + 100 + 720.
        // The y value is 400 above the screen's bottom edge, measured from the canvas centre.
        // Screen sizes are ints, so the halving truncates on odd sizes.
        At(tool, -Screen.width / 2 + 100 + 60 * canvas.childCount, -Screen.height / 2 + 400);
        return tool;
    }

    /// <summary>
    /// Setting both anchors to zero means the anchored position is measured from the parent's
    /// bottom-left corner. The cast assumes a RectTransform, which UI always adds.
    /// </summary>
    static RectTransform Corner(GameObject go)
    {
        var rect = (RectTransform)go.transform;
        rect.anchorMin = rect.anchorMax = Vector2.zero;
        return rect;
    }

    /// <summary>
    /// Adds an inactive child named "Effect" that carries the given component, for example a
    /// ParticleSystem. It returns the parent, so the call can wrap the UI call that made it.
    /// </summary>
    static GameObject WithChild(GameObject go, Type child)
    {
        UI("Effect", go.transform, child).SetActive(false);
        return go;
    }

    /// <summary>
    /// Builds the Spa scene. The menu's Previous button goes to SceneSelection and its Next button
    /// to the Make-up scene. Each tool script is given the objects it works on: the body, the mask,
    /// the pimples, the eyebrow hairs and the tray.
    /// </summary>
    public static void SpaScene()
    {
        Transform canvas = SceneUI();
        InSceneMenu(canvas, Names.SceneSelection.ToString(), Names.MakeUpScene.ToString());
        // The Spa script sits on a root object outside the canvas and only holds references to the
        // canvas objects below.
        SpaMaskScript spa = new GameObject("Spa").AddComponent<SpaMaskScript>();
        spa.body = UI("Body", canvas, typeof(Image), typeof(BoxCollider)).GetComponent<Image>();
        // The body is the only object handed to ResoluationWiseSet here, and both its scale and
        // its position are flagged for adjustment.
        new GameObject("Resolution").AddComponent<ResoluationWiseSet>().gameArray = new[] { new ResetObj { gameObj = spa.body.gameObject, IsScaleSet = true, IsPosSet = true } };
        spa.body.tag = "Powder";
        // The body's collider starts disabled, even though the body carries the "Powder" tag that
        // the cotton tool also uses.
        spa.body.GetComponent<BoxCollider>().enabled = false;
        // Both reference masks are blank 64x64 sprites, the same size as the visible mask layer
        // created below.
        spa.OriginalMask = Blank(64, 64);
        spa.OriginalCreamMask = Blank(64, 64);
        // The mask is a Layer, so it is sized and pivoted like the make-up layers.
        spa.mask = Layer("Mask", canvas, Blank(64, 64));
        spa.mask.gameObject.AddComponent<BoxCollider>().enabled = false;
        spa.mask.gameObject.AddComponent<Animator>();
        spa.mask.gameObject.AddComponent<ShowerTool>();
        spa.mask.tag = "Mask";
        // Both radii are 5 and are read by SpaMaskScript.
        spa.soapRadius = 5; spa.maskRadius = 5;
        spa.Pimple_2 = Blank();
        spa.Eye = UI("ClosedEye", canvas, typeof(Image));
        spa.Eye.SetActive(false);

        // The tools are built one after another before any other canvas object, so each is 60
        // further right than the one before. The soap is the only tool left "Untagged".
        spa.Soap = Tool("Soap", canvas, "Untagged");
        spa.Shower = Tool("Shower", canvas, "Shower", typeof(Animator));
        // The shower's Animator is added by Tool, then switched off here.
        spa.Shower.GetComponent<Animator>().enabled = false;
        spa.Brush = Tool("Brush", canvas, "Brush", typeof(InventoryToolDrag));
        spa.Steam = Tool("Steam", canvas, "Steam", typeof(SteamTool));
        spa.PimpleRemover = Tool("PimpleRemover", canvas, "Pimple", typeof(PimpleRemoverTool));
        spa.EyeBrowRemover = Tool("EyeBrowRemover", canvas, "EyeBrow", typeof(EyeBrowRemoverTool));
        spa.Cotton = Tool("Cotton", canvas, "Powder", typeof(PowderTool));
        // The tray images are added after all seven tools, so they do not change the tools'
        // childCount-based x positions.
        spa.OriginalSoap = UI("TraySoap", canvas, typeof(Image)); spa.OriginalShower = UI("TrayShower", canvas, typeof(Image));
        spa.OriginalCreamShower = UI("TrayCreamShower", canvas, typeof(Image)); spa.OriginalBrush = UI("TrayBrush", canvas, typeof(Image));
        spa.OriginalSteam = UI("TraySteam", canvas, typeof(Image)); spa.OriginalPimpleRemover = UI("TrayPimpleRemover", canvas, typeof(Image));
        spa.OriginalEyeBrowRemover = UI("TrayEyeBrowRemover", canvas, typeof(Image)); spa.OriginalCotton = UI("TrayCotton", canvas, typeof(Image));
        // A tool is picked up while the pointer holds it and goes back on release.
        foreach (GameObject tool in new[] { spa.Soap, spa.Shower, spa.Brush, spa.Steam, spa.PimpleRemover, spa.EyeBrowRemover, spa.Cotton })
            Trigger(tool, () => spa.ActiveBrush(tool.name), () => CommonScript.Instance.ToolResetPosition());

        // The three pimples are children of a bare "Pimples" container (a RectTransform only),
        // which the remover holds as its pimple object.
        PimpleRemoverTool remover = spa.PimpleRemover.GetComponent<PimpleRemoverTool>();
        remover.pimple = UI("Pimples", canvas);
        for (int i = 0; i < 3; i++)
        {
            // Each pimple is an Image with a disabled collider, a disabled Animator and a
            // PimpleOne script.
            GameObject pimple = UI("Pimple" + i, remover.pimple.transform, typeof(Image), typeof(BoxCollider), typeof(Animator), typeof(PimpleOne));
            pimple.tag = "Pimple";
            // Each PimpleOne points back at its own GameObject.
            pimple.GetComponent<PimpleOne>().p = pimple;
            pimple.GetComponent<BoxCollider>().enabled = false;
            pimple.GetComponent<Animator>().enabled = false;
            ((RectTransform)pimple.transform).sizeDelta = new Vector2(10, 10);
            // The pimples sit at x = -200, -50 and 100, all at y = 300.
            At(pimple, -200 + 150 * i, 300);
        }

        // The remover's Eyebrowimg is the tool object itself, not a separate image.
        EyeBrowRemoverTool brows = spa.EyeBrowRemover.GetComponent<EyeBrowRemoverTool>();
        brows.Eyebrowimg = spa.EyeBrowRemover;
        brows.EyeBrowLeft = UI("BrowLeft", canvas);
        brows.EyeBrowRight = UI("BrowRight", canvas);
        // `side == brows.EyeBrowLeft` compares references, which picks the x base for each side.
        foreach (GameObject side in new[] { brows.EyeBrowLeft, brows.EyeBrowRight })
            for (int i = 0; i < 2; i++)
            {
                // Each side gets two hairs, each with a Rigidbody and a disabled collider, tagged
                // "EyeBrow" to match the remover's tool tag.
                GameObject hair = UI("Hair" + i, side.transform, typeof(Image), typeof(BoxCollider), typeof(Rigidbody));
                hair.tag = "EyeBrow";
                hair.GetComponent<BoxCollider>().enabled = false;
                ((RectTransform)hair.transform).sizeDelta = new Vector2(6, 6);
                // The hairs are placed at x = -100 and -80 on the left and 100 and 120 on the
                // right, all at y = 500.
                At(hair, (side == brows.EyeBrowLeft ? -100 : 100) + 20 * i, 500);
            }

        PowderTool powder = spa.Cotton.GetComponent<PowderTool>();
        // The powder tool shares the Spa script's body and closed-eye objects instead of getting
        // copies.
        powder.body = spa.body.gameObject;
        powder.closeeye = spa.Eye;

        EyeCoverScript covers = new GameObject("EyeCovers").AddComponent<EyeCoverScript>();
        covers.EyeLeft = UI("EyeLeft", canvas, typeof(Image)); covers.EyeRight = UI("EyeRight", canvas, typeof(Image));
        covers.CoverLeft = UI("CoverLeft", canvas, typeof(Image)); covers.CoverRight = UI("CoverRight", canvas, typeof(Image));
        // The open eyes start hidden, and only the covers show.
        covers.EyeLeft.SetActive(false); covers.EyeRight.SetActive(false);
        // A cover's click runs its cover handler, and an eye's click runs the matching reset
        // handler. Wire adds the Button that these images lack.
        Wire(covers.CoverLeft, covers.EyeCoverLeftButton); Wire(covers.CoverRight, covers.EyeCoverRightButton);
        Wire(covers.EyeLeft, covers.EyeCoverResetLeftButton); Wire(covers.EyeRight, covers.EyeCoverResetRightButton);

        InventoryObject eyes = new GameObject("InventoryObject").AddComponent<InventoryObject>();
        eyes.EyeClose = spa.Eye;
        // Only the left cover is given to InventoryObject.
        eyes.EyeCover = covers.CoverLeft;

        SpaInventoryTool tray = new GameObject("SpaInventory").AddComponent<SpaInventoryTool>();
        // The scroll panel's "TrayContent" child is the content the tray script scrolls.
        tray.SpaInventoryScrollPanel = UI("TrayScroll", canvas, typeof(ScrollRect));
        tray.SpaInventoryToolScrollPanel = UI("TrayContent", tray.SpaInventoryScrollPanel.transform);
        tray.SpaInventoryScrollbar = UI("TrayScrollbar", canvas, typeof(Scrollbar)).GetComponent<Scrollbar>();
        Control("TrayNext", canvas, tray.NextInventoryToolItem);
        Control("TrayPrevious", canvas, tray.PreviousInventoryToolItem);
        tray.SpaInventoryMainPanel = new SpaInventoryPanel[3];
        for (int i = 0; i < tray.SpaInventoryMainPanel.Length; i++)
        {
            // Each page is a root object (its parent is null), starts inactive and holds one
            // "Item" image. Its SpaInventoryPanelName matches the object's name, "Page0" to
            // "Page2".
            GameObject page = UI("Page" + i, null, typeof(LayoutElement));
            page.SetActive(false);
            tray.SpaInventoryMainPanel[i] = new SpaInventoryPanel { SpaInventoryPanelName = "Page" + i, SpaInventoryPanelPrefab = page, InventoryTool = new[] { UI("Item", page.transform, typeof(Image)) } };
        }
    }

    /// <summary>
    /// A make-up tray in its own row: swatches that a tap chooses and a long press picks up. The
    /// brush rests past the row's end, above it.
    /// </summary>
    static GameObject[] Swatches(Transform canvas, string name, int row, Action<int> tap, Action<int> longPress)
    {
        // Builds four swatches. Each one is a Control, so it has an Image and a Button.
        var swatches = new GameObject[4];
        for (int i = 0; i < swatches.Length; i++)
        {
            // `index` is a copy per iteration. A `for` variable is shared by all iterations, so
            // without the copy every lambda would see 4.
            int index = i;
            swatches[i] = Control(name + i, canvas, () => tap(index));
            // A long press is handled by a separate ButtonLongPress component, while a tap comes
            // through the Button's onClick.
            swatches[i].AddComponent<ButtonLongPress>().onLongPress.AddListener(() => longPress(index));
            ((RectTransform)swatches[i].transform).sizeDelta = new Vector2(60, 60);
            // The swatches sit at x = -300, -220, -140 and -60 on the y of their row.
            At(swatches[i], -300 + 80 * i, Row(row));
        }
        return swatches;
    }

    /// <summary>
    /// Rows are 120 apart, starting at -700: row 0 → -700, 1 → -580, 2 → -460, 3 → -340.
    /// </summary>
    static float Row(int row) { return -700 + 120 * row; }

    /// <summary>
    /// A brush that the pointer picks up while it holds it, as the named tool of its script. It waits
    /// below the canvas, out of the pointer's reach, until a chosen colour brings it in.
    /// </summary>
    static GameObject Brush(string name, Transform canvas, Action<string> pickUp)
    {
        // Unlike Tool, a brush gets only an Image, with no collider and no InventoryTool.
        GameObject brush = UI(name, canvas, typeof(Image));
        Corner(brush);
        // The "Tip" child has no components besides its RectTransform.
        UI("Tip", brush.transform);
        // y is a full screen height below the parent's origin. For example, on a 1920-pixel-tall
        // screen it is -1920, which is 960 below the bottom edge when measured from the canvas
        // centre.
        At(brush, 400, -Screen.height);
        // Trigger returns the brush itself, so that is the value Brush returns.
        return Trigger(brush, () => pickUp(name), () => CommonScript.Instance.ToolResetPosition());
    }

    /// <summary>Where a brush rests, off its swatch row: a slide ends once either axis reaches it.</summary>
    static RectTransform Rest(string name, Transform canvas, int row) { return (RectTransform)At(UI(name, canvas), 400, Row(row) + 60); }

    /// <summary>
    /// Builds the Make-up scene: four drawing scripts, each with its own layer, brush, swatch row
    /// and resting point, all sharing one eraser, plus the lens picker.
    /// </summary>
    public static void MakeUpScene()
    {
        Transform canvas = SceneUI();
        InSceneMenu(canvas, Names.SpaScene.ToString(), Names.DressUpScene.ToString());
        UI("MakeUpList", canvas, typeof(ScrollRect), typeof(ScrollSnapRect));
        // Sizes are set before the tools record where they rest.
        ResoluationWiseSet resolution = new GameObject("Resolution").AddComponent<ResoluationWiseSet>();
        // This ResoluationWiseSet has no entries of its own, and only its Eraser field is set.
        resolution.gameArray = new ResetObj[0];
        GameObject eraser = UI("Eraser", canvas, typeof(Image), typeof(InventoryTool));
        Corner(eraser);
        // The eraser is anchored at the bottom-left corner and placed at (450, -800).
        At(eraser, 450, -800);
        resolution.Eraser = eraser;

        ChicksDraw chicks = new GameObject("Chicks").AddComponent<ChicksDraw>();
        // The drawing layers use the shared Layers sprites, so painting on them writes into the
        // same textures that the other scenes read.
        chicks.ChicksImage = Layer("ChicksLayer", canvas, Layers[0]);
        // Each drawing script gets the same eraser and a brush radius of 4.
        chicks.ChicksBrush = Brush("ChicksBrush", canvas, chicks.ActiveChicksBrush); chicks.Eraser = eraser; chicks.BrushRadius = 4;
        // Art(4, 64) makes four 64x64 blank sprites and Art(4) makes four 4x4 sprites, one per
        // swatch.
        chicks.OriginalChicks = Art(4, 64); chicks.Brush = Art(4);
        chicks.OriginalChicksBrush = Swatches(canvas, "ChicksSwatch", 0, chicks.ChicksChange, chicks.LongPress);
        // The rest for row 0 is at (400, -640), which is 60 above its swatch row.
        chicks.ChickEndAnimPos = Rest("ChicksRest", canvas, 0);

        EyeShadowDraw shadow = new GameObject("EyeShadow").AddComponent<EyeShadowDraw>();
        shadow.EyeShadowImage = Layer("EyeShadowLayer", canvas, Layers[1]);
        shadow.BackBrush = Brush("BackBrush", canvas, shadow.ActiveShadowBrush); shadow.Eraser = eraser; shadow.BrushRadius = 4;
        shadow.OriginalShadow = Art(4, 64); shadow.EyeBrush = Art(4);
        // The eye shadow swatches go in row 1, so its rest is at (400, -520).
        shadow.OriginalShadBrush = Swatches(canvas, "EyeShadowSwatch", 1, shadow.ShadowChange, shadow.LongPress);
        shadow.EyeShadowEndAnimPos = Rest("EyeShadowRest", canvas, 1);

        EyeLinerDraw liner = new GameObject("EyeLiner").AddComponent<EyeLinerDraw>();
        liner.EyeLinerImage = Layer("EyeLinerLayer", canvas, Layers[2]);
        liner.BorderBrush = Brush("BorderBrush", canvas, liner.ActiveLinerBrush); liner.Eraser = eraser; liner.BrushRadius = 4;
        liner.OriginalLiner = Art(4, 64); liner.EyeBrush = Art(4);
        // The eye liner uses row 2, with its rest at (400, -400).
        liner.OriginalLinerBrush = Swatches(canvas, "EyeLinerSwatch", 2, liner.LinerChange, liner.LongPress);
        liner.EyeLinerEndAnimPos = Rest("EyeLinerRest", canvas, 2);

        LipsTickDraw lips = new GameObject("Lips").AddComponent<LipsTickDraw>();
        // The lips layer is the fourth shared layer. Its script's brush method keeps the name
        // ActiveShadowBrush.
        lips.LipsTickImage = Layer("LipsLayer", canvas, Layers[3]);
        lips.LipStick = Brush("LipStick", canvas, lips.ActiveShadowBrush); lips.Eraser = eraser; lips.BrushRadius = 4;
        // A chosen lipstick colour shows it.
        lips.LipStick.SetActive(false);
        lips.OriginalLip = Art(4, 64); lips.Lipstick = Art(4);
        // The lipstick swatches go in row 3, with the rest at (400, -280).
        lips.OriginalLipstick = Swatches(canvas, "LipstickSwatch", 3, lips.LipsTickChange, lips.LongPress);
        lips.LipstickEndAnimPos = Rest("LipstickRest", canvas, 3);
        // The eraser clears every layer under it while the pointer holds it.
        Trigger(eraser, () => { chicks.ActiveChicksBrush("Eraser"); shadow.ActiveShadowBrush("Eraser"); liner.ActiveLinerBrush("Eraser"); lips.ActiveShadowBrush("Eraser"); },
            () => CommonScript.Instance.ToolResetPosition());

        // The lens handler sits on a canvas child; each of the two lens images carries an inactive
        // ParticleSystem "Effect" child.
        LensChangeImageHandler lens = UI("Lens", canvas, typeof(LensChangeImageHandler)).GetComponent<LensChangeImageHandler>();
        lens.RLens = WithChild(UI("RLens", canvas, typeof(Image)), typeof(ParticleSystem)).GetComponent<Image>();
        lens.LLens = WithChild(UI("LLens", canvas, typeof(Image)), typeof(ParticleSystem)).GetComponent<Image>();
        // The lens panel starts inactive, and the "LensButton" control calls OpenLensPanel.
        lens.LensPanel = Panel("LensPanel", canvas);
        lens.LensScrollbar = UI("LensScrollbar", lens.LensPanel.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
        Control("LensButton", canvas, lens.OpenLensPanel);
        // The six lens buttons pass indices 0 to 5, which match the six LensArray sprites set in
        // Services.
        for (int i = 0; i < 6; i++)
        {
            // The copied index keeps each lambda on its own value, as in Swatches.
            int index = i;
            Control("Lens" + i, lens.LensPanel.transform, () => lens.ChangeImageTool(index));
        }
    }

    /// <summary>
    /// Builds the Dress-up scene: ten clothing categories, each with a part image, a basement, a
    /// template, a panel and six buttons, plus the face that shows the make-up.
    /// </summary>
    public static void DressUpScene()
    {
        Transform canvas = SceneUI();
        InSceneMenu(canvas, Names.MakeUpScene.ToString(), Names.ReadyScene.ToString());
        new GameObject("Resolution").AddComponent<ResoluationWiseSet>().gameArray = new ResetObj[0];
        DollClothChanger doll = new GameObject("Doll").AddComponent<DollClothChanger>();
        doll.myCanvas = canvas.GetComponent<Canvas>();
        // The order of `changes` must match `names` below, because both are indexed by the same
        // category number c.
        Action<int>[] changes = { doll.DressChange, doll.HairChange, doll.NeckLessChange, doll.BindiChange, doll.NoseRingChange,
            doll.TikaChange, doll.EairringChange, doll.BackChange, doll.BanglesChange, doll.waistbandChange };
        BottomToolSelection bottom = new GameObject("BottomTools").AddComponent<BottomToolSelection>();
        // Both arrays have ten slots, one for each entry in `names`.
        bottom.InventoryPanelSelection = new GameObject[10];
        bottom.InventoryPanelScroll = new Scrollbar[10];
        string[] names = { "Dress", "Hair", "NeckLess", "Bindi", "NoseRing", "Tika", "Earring", "Back", "Bangles", "WaistBand" };
        for (int c = 0; c < names.Length; c++)
        {
            // The part image carries an inactive particle "Effect" child.
            Image part = WithChild(UI(names[c], canvas, typeof(Image)), typeof(ParticleSystem)).GetComponent<Image>();
            // The basement is an inactive child of the part. The template sits on the canvas,
            // inactive, and carries a SelectedImageTransform.
            GameObject basement = UI(names[c] + "Basement", part.transform);
            basement.SetActive(false);
            GameObject template = UI(names[c] + "Template", canvas, typeof(Image), typeof(SelectedImageTransform));
            template.SetActive(false);
            GameObject panel = Panel(names[c] + "Panel", canvas);
            var buttons = new GameObject[6];
            // `category` is a per-iteration copy of c, so each category button and clothing button
            // calls its own category.
            int category = c;
            Control(names[c] + "Category", canvas, () => bottom.ToolSelection(category));
            for (int i = 0; i < buttons.Length; i++)
            {
                int index = i;
                // `changes[category]` is looked up when the button is clicked, and each button
                // passes its own index from 0 to 5.
                buttons[i] = Control(names[c] + "Button" + i, panel.transform, () => changes[category](index));
                // The buttons are spaced 150 apart, from x = -400 to 350, at y = -800.
                At(buttons[i], -400 + 150 * i, -800);
                UI("Icon", buttons[i].transform, typeof(Image)).transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }
            bottom.InventoryPanelSelection[c] = panel;
            bottom.InventoryPanelScroll[c] = UI(names[c] + "Scrollbar", panel.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
            // SetCategory matches the part on the category name, so it must run with the same
            // string as in `names`.
            SetCategory(doll, names[c], part, basement, template, buttons);
        }

        // The doll wears the make-up chosen in the Make-up scene.
        SetMakeUpHandler face = new GameObject("Face").AddComponent<SetMakeUpHandler>();
        // The face images are flat canvas children, separate from the category parts.
        face.Chicks = UI("FaceChicks", canvas, typeof(Image)).GetComponent<Image>(); face.Lip = UI("FaceLips", canvas, typeof(Image)).GetComponent<Image>();
        face.EyeBorder = UI("FaceEyeLiner", canvas, typeof(Image)).GetComponent<Image>(); face.EyeBack = UI("FaceEyeShadow", canvas, typeof(Image)).GetComponent<Image>();
        face.RLens = UI("FaceRLens", canvas, typeof(Image)).GetComponent<Image>(); face.LLens = UI("FaceLLens", canvas, typeof(Image)).GetComponent<Image>();
        // The face gets the shared make-up layers, so it reads what the Make-up scene painted.
        face.ChickSprite = Layers[0]; face.eyebackSprite = Layers[1]; face.eyelinerSprite = Layers[2]; face.LipSprite = Layers[3];
    }

    /// <summary>
    /// Copies one category's objects into the doll's fields, matching on the name string. A name
    /// with no case assigns nothing and gives no error. "Earring" fills the field named
    /// EairringBasement.
    /// </summary>
    static void SetCategory(DollClothChanger doll, string name, Image part, GameObject basement, GameObject template, GameObject[] buttons)
    {
        switch (name)
        {
            case "Dress": doll.Dress = part; doll.DressBasement = basement; doll.dressprefabs = template; doll.dressButtonPos = buttons; break;
            case "Hair": doll.Hair = part; doll.HairBasement = basement; doll.hairprefab = template; doll.hairbuttonPos = buttons; break;
            case "NeckLess": doll.NeckLess = part; doll.NeckLessBasement = basement; doll.necklessprefab = template; doll.necklessbuttonPos = buttons; break;
            case "Bindi": doll.Bindi = part; doll.BindiBasement = basement; doll.bindiprefab = template; doll.bindibuttonPos = buttons; break;
            case "NoseRing": doll.NoseRing = part; doll.NoseRingBasement = basement; doll.NoseRingprefab = template; doll.NoseRingbuttonPos = buttons; break;
            case "Tika": doll.Tika = part; doll.TikaBasement = basement; doll.Tikaprefab = template; doll.TikabuttonPos = buttons; break;
            case "Earring": doll.Earring = part; doll.EairringBasement = basement; doll.earringprefab = template; doll.earringbuttonPos = buttons; break;
            case "Back": doll.Back = part; doll.BackBasement = basement; doll.backprefab = template; doll.backbuttonPos = buttons; break;
            case "Bangles": doll.Bangles = part; doll.BanglesBasement = basement; doll.banglesprefab = template; doll.banglesbuttonPos = buttons; break;
            case "WaistBand": doll.WaistBand = part; doll.WaistBandBasement = basement; doll.WaistBandprefab = template; doll.WaistBandbuttonPos = buttons; break;
        }
    }

    /// <summary>
    /// Builds the Ready scene: the background changer, the doll with every part and the shared
    /// make-up layers, and pinch zoom on the doll.
    /// </summary>
    public static void ReadyScene()
    {
        Transform canvas = SceneUI();
        // There is no next scene, so InSceneMenu adds no Next button.
        InSceneMenu(canvas, Names.DressUpScene.ToString(), null);
        PhoenixCrossPromo promo = CrossPromo(canvas);
        // InSceneMenu must run before this line: Find looks up the "ScreenShot" child it created
        // by name. The cross promo object is then handed to the screenshot script.
        canvas.Find("ScreenShot").GetComponent<ScreenShotAndShare>().PhoenixPromo = promo.gameObject;
        new GameObject("Resolution").AddComponent<ResoluationWiseSet>().gameArray = new ResetObj[0];

        BackGroundChange background = new GameObject("Background").AddComponent<BackGroundChange>();
        background.BGImage = UI("BackgroundImage", canvas, typeof(Image)).GetComponent<Image>();
        // Both the background sprites and the background particles come as three objects.
        background.BackGround = Art(3);
        background._particle = Enumerable.Range(0, 3).Select(i => UI("BackgroundParticle" + i, canvas, typeof(ParticleSystem))).ToArray();
        Control("BackgroundButton", canvas, background.ChangeBg);

        GameObject dollObject = UI("Doll", canvas, typeof(Image));
        SetAllImageToDoll doll = dollObject.AddComponent<SetAllImageToDoll>();
        // The parts let the pointer through to the doll, which pans and zooms.
        Image Part(string name) { Image part = UI(name, dollObject.transform, typeof(Image)).GetComponent<Image>(); part.raycastTarget = false; return part; }
        // Every doll part is a child of the doll image, built by the local Part function.
        doll.chicks = Part("Chicks"); doll.lip = Part("Lips"); doll.eyeBorder = Part("EyeLiner"); doll.eyeBack = Part("EyeShadow");
        doll.rLens = Part("RLens"); doll.lLens = Part("LLens"); doll.dress = Part("Dress"); doll.hair = Part("Hair");
        doll.neckless = Part("NeckLess"); doll.Bindi = Part("Bindi"); doll.Nosering = Part("NoseRing"); doll.Tika = Part("Tika");
        doll.earring = Part("Earring"); doll.Back = Part("Back"); doll.Bangles = Part("Bangles"); doll.WaistBand = Part("WaistBand");
        doll.ChickSprite = Layers[0]; doll.eyebackSprite = Layers[1]; doll.eyelinerSprite = Layers[2]; doll.LipSprite = Layers[3];

        PinchZoomPan zoom = dollObject.AddComponent<PinchZoomPan>();
        // The zoom acts on the doll's own RectTransform. The pointer down and up events on the
        // doll start and end it.
        zoom.ZoomImage = (RectTransform)dollObject.transform;
        zoom.canvas = canvas.GetComponent<Canvas>();
        Trigger(dollObject, zoom.MouseDown, zoom.MouseUp);
    }
}

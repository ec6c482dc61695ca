/*
 * Exercises the Make-up scene's brushes through pointer input. A brush is picked up from a swatch
 * or by a long press, and it paints a layer from its source colour texture. The eraser clears a
 * layer, and lens choices set both lenses. Pixels are planted in the source textures and shared
 * layer sprites before the pointer moves, then read back from the painted layer. MakeUpScene
 * launches a new process each time, with the reset flag deciding whether the shared layers start
 * cleared.
 */
using System;
using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = PlayerManagment.SceneNames;

/// <summary>J14: the Make-up scene's brushes, long press, eraser and lenses.</summary>
public class MakeUpTests
{
    /// <summary>
    /// The exact colour planted and then expected back in painted pixels.
    /// </summary>
    static readonly Color Red = new Color(1, 0, 0, 1);

    static void MakeUpScene(bool reset = true)
    {
        Host.Launch();
        PlayerManagment.IsMakeUpReset = reset;
        Host.Load(S.MakeUpScene);
    }

    /// <summary>The screen point over a pixel of a layer.</summary>
    static Vector3 Over(Image layer, int x, int y) { return layer.transform.position + new Vector3(x, y, 0); }

    /// <summary>
    /// The swatch list scrolls only while no brush is held.
    /// </summary>
    static bool ListScrolls { get { return ScrollSnapRect.Instance.GetComponent<ScrollRect>().horizontal; } }

    [Fact]
    public void ALongPressedLipstickPaintsAndTheEraserClears()
    {
        // The pixel is planted in the shared layer before loading; with the reset flag the scene
        // clears it.
        Scenes.Layers[3].texture.SetPixel(30, 30, Color.black);
        MakeUpScene();
        LipsTickDraw lips = LipsTickDraw.Instance;
        Texture2D layer = lips.LipsTickImage.sprite.texture;
        Assert.Equal(Color.clear, layer.GetPixel(30, 30));
        // Red in lipstick 2's source texture is what painting should copy.
        lips.OriginalLip[2].texture.SetPixel(10, 10, Red);

        // Held for 18 frames counts as a long press; the short-press test shows 5 frames does not.
        // The brush takes lipstick 2's sprite, its swatch hides and the list stops scrolling.
        Host.Pointer(lips.OriginalLipstick[2].transform.position, true, 18);
        Assert.True(PlayerManagment.isLongPress);
        Assert.Same(lips.Lipstick[2], lips.LipStick.GetComponent<Image>().sprite);
        Assert.False(lips.OriginalLipstick[2].activeSelf);
        Assert.False(ListScrolls);

        // After two held frames, the pointer pixel copies red and a pixel 3 to the right turns
        // white. One 20 away stays clear, so a stroke covers only a small area around the pointer.
        Host.Pointer(Over(lips.LipsTickImage, 10, 10), true, 2);
        Assert.Equal(Red, layer.GetPixel(10, 10));
        Assert.Equal(Color.white, layer.GetPixel(13, 10));
        Assert.Equal(Color.clear, layer.GetPixel(20, 10));

        // Letting go ends the long press, returns the lipstick to LipstickEndAnimPos and lets the
        // list scroll again.
        Host.Pointer(Over(lips.LipsTickImage, 10, 10), false);
        Assert.False(PlayerManagment.isLongPress);
        Assert.Equal(lips.LipstickEndAnimPos.localPosition, lips.LipStick.transform.localPosition);
        Assert.True(ListScrolls);

        Vector2 eraserRest = lips.Eraser.GetComponent<RectTransform>().anchoredPosition;
        // The eraser is taken at its own position and dragged to (60, 60), yet it clears (10, 10)
        // too. On release it goes back to its anchored rest.
        Host.Pointer(lips.Eraser.transform.position, true);
        Host.Pointer(Over(lips.LipsTickImage, 60, 60), true);
        Assert.Equal(Color.clear, layer.GetPixel(10, 10));
        Host.Pointer(Over(lips.LipsTickImage, 60, 60), false);
        Assert.Equal(eraserRest, lips.Eraser.GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void AShortPressPicksNothingUp()
    {
        MakeUpScene();
        Host.Pointer(LipsTickDraw.Instance.OriginalLipstick[1].transform.position, true, 5);
        // Five held frames and then 20 released frames leave no long press and no lipstick chosen
        // (-1).
        Host.Pointer(LipsTickDraw.Instance.OriginalLipstick[1].transform.position, false, 20);
        Assert.False(PlayerManagment.isLongPress);
        Assert.Equal(-1, LipsTickDraw.Instance.LipstickIndex);
    }

    [Fact]
    public void ChoosingAColourSlidesTheBrushInFromThePointer()
    {
        MakeUpScene();
        ChicksDraw chicks = ChicksDraw.Instance;
        EyeShadowDraw shadow = EyeShadowDraw.Instance;
        EyeLinerDraw liner = EyeLinerDraw.Instance;
        LipsTickDraw lips = LipsTickDraw.Instance;
        var brushes = new[] { chicks.ChicksBrush, shadow.BackBrush, liner.BorderBrush, lips.LipStick };
        // Before any choice no brush is under the pointer, so a drag from where they rest takes none and throws nothing.
        for (int x = 0; x < Screen.width; x += 50)
            for (int y = 0; y < Screen.height; y += 50)
                Assert.DoesNotContain(Engine.Under(new Vector2(x, y)), brushes);
        foreach (RectTransform rest in new[] { chicks.ChickEndAnimPos, shadow.EyeShadowEndAnimPos, liner.EyeLinerEndAnimPos, lips.LipstickEndAnimPos })
        {
            // Dragging from each brush's rest with no colour chosen must log no line starting
            // "Exception".
            Host.Pointer(rest.position, true);
            Host.Pointer(Over(lips.LipsTickImage, 10, 10), true, 2);
            Host.Pointer(Over(lips.LipsTickImage, 10, 10), false);
        }
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Exception"));

        // The pointer is released away from the brushes before the swatch tap.
        Host.Pointer(new Vector3(100, 100, 0), false);
        Host.Press("ChicksSwatch1");
        // Swatch 1 puts brush 1's sprite on the brush and hides only its own original. After one
        // frame the brush is tilted to 1 degree, checked to three decimals.
        Assert.Same(chicks.Brush[1], chicks.ChicksBrush.GetComponent<Image>().sprite);
        Assert.False(chicks.OriginalChicksBrush[1].activeSelf);
        Assert.True(chicks.OriginalChicksBrush[0].activeSelf);
        Engine.Step();
        Assert.Equal(1f, chicks.ChicksBrush.transform.localEulerAngles.z, 3);

        // A tap on a swatch puts the brush at the tap point, and it slides all the way to its rest from there.
        foreach (var choice in new[] { Tuple.Create("ChicksSwatch2", chicks.ChicksBrush, chicks.ChickEndAnimPos),
            Tuple.Create("EyeShadowSwatch2", shadow.BackBrush, shadow.EyeShadowEndAnimPos), Tuple.Create("LipstickSwatch3", lips.LipStick, lips.LipstickEndAnimPos) })
        {
            Transform swatch = GameObject.Find(choice.Item1).transform;
            // With the pointer on the swatch, the brush starts there. One frame later it is within
            // a quarter of the way, and two seconds later within 1 unit of its rest.
            Host.Pointer(swatch.position, false);
            Host.Press(choice.Item1);
            Engine.Step();
            Vector3 rest = choice.Item3.localPosition, way = rest - swatch.localPosition;
            Assert.True((choice.Item2.transform.localPosition - swatch.localPosition).magnitude < way.magnitude / 4);
            Engine.Run(2);
            Assert.True((rest - choice.Item2.transform.localPosition).magnitude < 1);
        }
    }

    [Fact]
    public void EachLayerPaintsFromItsOwnColour()
    {
        MakeUpScene();
        ChicksDraw chicks = ChicksDraw.Instance;
        EyeShadowDraw shadow = EyeShadowDraw.Instance;
        EyeLinerDraw liner = EyeLinerDraw.Instance;
        // Each layer gets red at its own pixel, so each check can pass only if that layer painted
        // from its own source.
        chicks.OriginalChicks[0].texture.SetPixel(5, 5, Red);
        shadow.OriginalShadow[0].texture.SetPixel(6, 6, Red);
        liner.OriginalLiner[0].texture.SetPixel(7, 7, Red);

        // Each colour is chosen, its brush slides to rest, then the pointer takes it, paints and lets go.
        foreach (var layer in new[] { Tuple.Create("ChicksSwatch0", chicks.ChicksBrush, chicks.ChicksImage, 5),
            Tuple.Create("EyeShadowSwatch0", shadow.BackBrush, shadow.EyeShadowImage, 6), Tuple.Create("EyeLinerSwatch0", liner.BorderBrush, liner.EyeLinerImage, 7) })
        {
            Host.Press(layer.Item1);
            Engine.Run(2);
            Host.Pointer(layer.Item2.transform.position, true);
            Host.Pointer(Over(layer.Item3, layer.Item4, layer.Item4), true);
            Host.Pointer(Over(layer.Item3, layer.Item4, layer.Item4), false);
        }

        Assert.Equal(Red, chicks.ChicksImage.sprite.texture.GetPixel(5, 5));
        Assert.Equal(Red, shadow.EyeShadowImage.sprite.texture.GetPixel(6, 6));
        Assert.Equal(Red, liner.EyeLinerImage.sprite.texture.GetPixel(7, 7));
        // The lipstick layer is left untouched by the other brushes.
        Assert.Equal(Color.clear, LipsTickDraw.Instance.LipsTickImage.sprite.texture.GetPixel(5, 5));
        Assert.True(ListScrolls);

        // Reset followed by the popup's Button1 clears the painted layers.
        Host.Press("Reset");
        Host.Press("Button1");
        Assert.Equal(Color.clear, chicks.ChicksImage.sprite.texture.GetPixel(5, 5));
        Assert.Equal(Color.clear, liner.EyeLinerImage.sprite.texture.GetPixel(7, 7));
    }

    [Fact]
    public void ALensChangeSetsBothLensesWithASparkle()
    {
        MakeUpScene();
        LensChangeImageHandler lens = LensChangeImageHandler.Instance;
        Assert.False(lens.RLens.gameObject.activeSelf);
        Host.Press("LensButton");
        // The second press of the same lens plays no second sparkle or sound.
        Host.Press("Lens2");
        Host.Press("Lens2");
        Assert.Equal(2, PlayerManagment.LensIndex);
        Assert.Same(ArrayManager.Instance.LensArray[2], lens.LLens.sprite);
        Assert.True(lens.RLens.gameObject.activeSelf);
        Assert.Equal(1, lens.RLens.transform.GetChild(0).GetComponent<ParticleSystem>().plays);
        Assert.Equal("Particle", SoundManager.Instance.GetComponents<AudioSource>()[1].played.Single().name);

        // After two seconds the lens list has scrolled to about its end and its scroll flag is
        // off.
        Engine.Run(2);
        Assert.False(PlayerManagment.IsLensScroll);
        Assert.True(lens.LensScrollbar.value >= 0.99999f);

        // Without a reset, a lens index set before reloading shows on load.
        MakeUpScene(reset: false);
        PlayerManagment.LensIndex = 3;
        Host.Load(S.MakeUpScene);
        Assert.Same(ArrayManager.Instance.LensArray[3], LensChangeImageHandler.Instance.RLens.sprite);
    }

    [Fact]
    public void TheScreenshotLeavesTheLensPanelOut()
    {
        Host.Launch();
        Screen.width = 40; Screen.height = 60;
        Host.Load(S.MakeUpScene);
        Host.Press("LensButton");
        Host.Press("TakeScreenShot");
        // The lens panel is hidden as soon as the capture starts.
        Assert.False(LensChangeImageHandler.Instance.LensPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(ScreenShotAndShare.Instance.ScreenShotPanel.activeSelf);
    }
}

/*
 * Tests of the Spa scene, driven frame by frame through Host.Pointer: a test takes a tool by
 * holding the pointer on it, moves the held pointer over the mask, body, pimples or eyebrows, and
 * releases it. Each frame with the pointer held lets the tool act, so counts of Pointer calls
 * matter: some effects need several frames. The tests then read the mask texture, colors,
 * colliders, animators, sounds and positions on the scene singletons. Other tests cover the eye
 * covers and blinking, the tray scrollbar, reset and scaling to the screen width.
 */
using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = PlayerManagment.SceneNames;

/// <summary>J13: the Spa scene's tools, triggers, eye covers, tray and drag.</summary>
public class SpaTests
{
    /// <summary>
    /// Read through the singleton on every use, so it follows each new scene load.
    /// </summary>
    static SpaMaskScript Spa { get { return SpaMaskScript.Instance; } }

    /// <summary>
    /// Launch first, then load the Spa scene, since the helpers and tests need its singletons.
    /// </summary>
    static void SpaScene()
    {
        Host.Launch();
        Host.Load(S.SpaScene);
    }

    /// <summary>The pointer at a point of the screen, held or not, for one frame.</summary>
    static void Pointer(float x, float y, bool held = true) { Host.Pointer(new Vector3(x, y, 0), held); }

    /// <summary>
    /// The world position is used as the screen point, and tests compare it directly with pointer
    /// coordinates.
    /// </summary>
    static Vector3 ScreenOf(GameObject go) { return go.transform.position; }

    /// <summary>The player takes a tool from the tray: the pointer holds it until Release.</summary>
    static void Take(GameObject tool) { Vector3 at = ScreenOf(tool); Pointer(at.x, at.y); }

    /// <summary>
    /// Lets go at the current mouse position, so the tool is released where it was last held.
    /// </summary>
    static void Release() { Pointer(Input.mousePosition.x, Input.mousePosition.y, held: false); }

    /// <summary>The held pointer over a pixel of the mask.</summary>
    static void OverMask(int x, int y) { Vector3 m = ScreenOf(Spa.mask.gameObject); Pointer(m.x + x, m.y + y); }

    [Fact]
    public void TheSoapPaintsTheMaskUnderThePointerAndGoesBack()
    {
        SpaScene();
        Texture2D mask = Spa.mask.sprite.texture;
        Assert.Equal(Color.clear, mask.GetPixel(20, 20));
        Vector2 rest = Spa.Soap.GetComponent<RectTransform>().anchoredPosition;

        Take(Spa.Soap);
        Assert.False(Spa.OriginalSoap.activeSelf);
        // The offset from the mask's position is also the mask pixel that gets painted, as the
        // (20, 20) checks show.
        OverMask(20, 20);

        // The paint reaches at least four pixels to the right of the pointer but not the pixel at
        // (40, 40), and the soap follows the pointer.
        Assert.Equal(Color.white, mask.GetPixel(20, 20));
        Assert.Equal(Color.white, mask.GetPixel(24, 20));
        Assert.Equal(Color.clear, mask.GetPixel(40, 40));
        Assert.Equal(ScreenOf(Spa.mask.gameObject) + new Vector3(20, 20, 0), ScreenOf(Spa.Soap));

        // Release shows the original soap again and returns the soap to its anchored rest
        // position.
        Release();
        Assert.True(Spa.OriginalSoap.activeSelf);
        Assert.Equal(rest, Spa.Soap.GetComponent<RectTransform>().anchoredPosition);
        // With no tool held, moving over the mask paints nothing.
        OverMask(50, 50);
        Assert.Equal(Color.clear, mask.GetPixel(50, 50));
    }

    [Fact]
    public void TheCreamBrushPaintsAFadedMaskAfresh()
    {
        SpaScene();
        Texture2D mask = Spa.mask.sprite.texture;
        // The black pixel and the half alpha stand for an earlier, faded coat.
        mask.SetPixel(50, 50, Color.black);
        Spa.mask.color = new Color(1, 1, 1, 0.5f);
        Spa.OriginalCreamMask.texture.SetPixel(10, 10, new Color(1, 0, 0, 1));

        Take(Spa.Brush);
        // One brush frame wipes the old coat, copies the cream mask's pixel at (10, 10) and sets
        // the alpha back to 1.
        OverMask(10, 10);
        Assert.Equal(Color.clear, mask.GetPixel(50, 50));
        Assert.Equal(new Color(1, 0, 0, 1), mask.GetPixel(10, 10));
        Assert.Equal(1f, Spa.mask.color.a);

        Release();
        // With IsSpaReset set, one frame clears the mask and applies the texture exactly once
        // more.
        int applied = mask.applied;
        PlayerManagment.IsSpaReset = true;
        Engine.Step();
        Assert.Equal(Color.clear, mask.GetPixel(10, 10));
        Assert.Equal(applied + 1, mask.applied);
    }

    [Fact]
    public void ShowerAndSteamLoopTheirSoundsAndTheShowerAnimatesOverTheMask()
    {
        SpaScene();
        // The third AudioSource on the sound manager carries the looping tool sounds.
        AudioSource clock = SoundManager.Instance.GetComponents<AudioSource>()[2];
        // The left cover stays on and the left eye hidden while the shower is taken.
        Host.Press("CoverLeft");
        Take(Spa.Shower);
        Assert.Equal("Shower", clock.clip.name);
        Assert.True(clock.isPlaying);
        Assert.True(covers().CoverLeft.activeSelf);
        Assert.False(covers().EyeLeft.activeSelf);
        // The shower animator starts only on the third frame over the mask, not on the first two.
        OverMask(10, 10);
        OverMask(10, 10);
        Assert.False(Spa.Shower.GetComponent<Animator>().enabled);
        OverMask(10, 10);
        Assert.True(Spa.Shower.GetComponent<Animator>().enabled);

        // Release stops the sound at once, and the animator is off one frame later.
        Release();
        Assert.False(clock.isPlaying);
        Engine.Step();
        Assert.False(Spa.Shower.GetComponent<Animator>().enabled);

        Take(Spa.Steam);
        Assert.Equal("Steam", clock.clip.name);
        // The steam enables every pimple collider while held and disables them on release.
        Assert.True(PimpleRemoverTool.pimpleImg.All(p => p.GetComponent<BoxCollider>().enabled));
        Release();
        Assert.False(clock.isPlaying);
        Assert.True(PimpleRemoverTool.pimpleImg.All(p => !p.GetComponent<BoxCollider>().enabled));
    }

    static EyeCoverScript covers() { return EyeCoverScript.Instance; }

    [Fact]
    public void SteamSoftensAPimpleAndTheRemoverFadesItAway()
    {
        SpaScene();
        GameObject pimple = PimpleRemoverTool.pimpleImg[0];
        Vector3 at = ScreenOf(pimple);
        Take(Spa.Steam);
        // Two steam frames over the pimple switch its sprite to Pimple_2.
        Pointer(at.x, at.y);
        Pointer(at.x, at.y);
        Assert.Same(Spa.Pimple_2, pimple.GetComponent<Image>().sprite);
        Release();

        Take(Spa.PimpleRemover);
        // Three remover frames start the pimple's animator; 60 more fade its alpha below 0.01 and
        // disable its collider and animator.
        Pointer(at.x, at.y);
        Pointer(at.x, at.y);
        Pointer(at.x, at.y);
        Assert.True(pimple.GetComponent<Animator>().enabled);
        for (int i = 0; i < 60; i++) Pointer(at.x, at.y);
        Assert.True(pimple.GetComponent<Image>().color.a < 0.01f);
        Assert.False(pimple.GetComponent<BoxCollider>().enabled);
        Assert.False(pimple.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void APluckedEyebrowFallsWithASoundAndTheToolFlashes()
    {
        SpaScene();
        GameObject hair = EyeBrowRemoverTool.EyeBrowImage[1];
        Vector3 at = ScreenOf(hair);
        Take(Spa.EyeBrowRemover);
        // Two frames over eyebrow hair 1 drop only that hair; hair 2 keeps gravity off.
        Pointer(at.x, at.y);
        Pointer(at.x, at.y);

        Assert.True(hair.GetComponent<Rigidbody>().useGravity);
        Assert.False(EyeBrowRemoverTool.EyeBrowImage[2].GetComponent<Rigidbody>().useGravity);
        // The sound is played on the second AudioSource, and the tool's alpha is 0 until 0.6
        // seconds later, when it is back at 1 with its first child hidden.
        Assert.Equal("EyeBrow", SoundManager.Instance.GetComponents<AudioSource>()[1].played.Last().name);
        Assert.Equal(0f, Spa.EyeBrowRemover.GetComponent<Image>().color.a);
        Engine.Run(0.6f);
        Assert.Equal(1f, Spa.EyeBrowRemover.GetComponent<Image>().color.a);
        Assert.False(Spa.EyeBrowRemover.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void PowderBrightensTheBodyUpToFull()
    {
        SpaScene();
        Vector3 at = ScreenOf(Spa.body.gameObject);
        Take(Spa.Cotton);
        // Forty frames over the body bring dollcolor to 255 and the body and eye to white; release
        // disables the body's collider.
        for (int i = 0; i < 40; i++) Pointer(at.x, at.y);
        Assert.Equal(255, PowderTool.Instance.dollcolor);
        Assert.Equal(Color.white, Spa.body.color);
        Assert.Equal(Color.white, Spa.Eye.GetComponent<Image>().color);
        Release();
        Assert.False(Spa.body.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void EyeCoversDecideTheBlinking()
    {
        SpaScene();
        // Pressing CoverRight shows the right eye and stops blinking; pressing that eye puts the
        // cover back and turns blinking on.
        Host.Press("CoverRight");
        Assert.True(covers().EyeRight.activeSelf);
        Assert.False(Spa.IsEyeBlink);
        Host.Press("EyeRight");
        Assert.True(covers().CoverRight.activeSelf);
        Assert.True(Spa.IsEyeBlink);

        // Over 5.1 seconds the eye shows at some frame and is hidden at the end.
        Assert.True(Blinks(5.1f));
        Assert.False(Spa.Eye.activeSelf);
        // With the steam held and the eye hidden, no frame in 5.1 seconds shows the eye.
        Take(Spa.Steam);
        Spa.Eye.SetActive(false);
        Assert.False(Blinks(5.1f));
    }

    static bool Blinks(float seconds)
    {
        bool shown = false;
        // Time is advanced by Time.deltaTime per step, and the eye counts if it is active after
        // any frame.
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            Engine.Step();
            shown |= Spa.Eye.activeSelf;
        }
        return shown;
    }

    [Fact]
    public void TheTrayPagesStepTheScrollbar()
    {
        SpaScene();
        SpaInventoryTool tray = SpaInventoryTool.Instance;
        // The tray has three pages and horizontal dragging is off, so only the page buttons move
        // the scrollbar.
        Assert.Equal(3, tray.SpaInventoryToolScrollPanel.transform.childCount);
        Assert.False(tray.SpaInventoryScrollPanel.GetComponent<ScrollRect>().horizontal);
        Host.Press("TrayNext");
        // Each press moves the scrollbar 0.5: one Next gives 0.5, two more stop at 1, Previous
        // gives 0.5 again.
        Assert.Equal(0.5f, tray.SpaInventoryScrollbar.value);
        Host.Press("TrayNext");
        Host.Press("TrayNext");
        Assert.Equal(1f, tray.SpaInventoryScrollbar.value);
        Host.Press("TrayPrevious");
        Assert.Equal(0.5f, tray.SpaInventoryScrollbar.value);
    }

    [Fact]
    public void ADraggedToolFollowsThePointerAndGoesBack()
    {
        SpaScene();
        // One second runs first, so the brush is at its rest position before it is read.
        Engine.Run(1);
        Vector3 rest = ScreenOf(Spa.Brush);
        Take(Spa.Brush);
        Pointer(300, 500);
        // The brush follows the pointer exactly, and EyeClose shows only while it is dragged.
        Assert.Equal(new Vector3(300, 500, 0), ScreenOf(Spa.Brush));
        Assert.True(InventoryObject.Instance.EyeClose.activeSelf);
        Release();
        Assert.Equal(rest, ScreenOf(Spa.Brush));
        Assert.False(InventoryObject.Instance.EyeClose.activeSelf);
    }

    [Fact]
    public void ResetClearsTheMaskAndReloads()
    {
        SpaScene();
        Spa.mask.sprite.texture.SetPixel(5, 5, Color.white);
        Host.Press("Reset");
        // Confirming the reset clears the mask at once; the Spa scene is loaded again one frame
        // later.
        Host.Press("Button1");
        Assert.Equal(Color.clear, SpaMaskScript.Instance.mask.sprite.texture.GetPixel(5, 5));
        Engine.Step();
        Assert.Equal(S.SpaScene.ToString(), UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ObjectsAreScaledToTheScreenWidth()
    {
        Host.Launch();
        // The width is set before the scene loads, so the scaling runs with 768.
        Screen.width = 768;
        Host.Load(S.SpaScene);
        // A width of 768 gives a scale of 0.5 on all three axes of the body and a body anchored y
        // of 477.
        Assert.Equal(0.5f, ResoluationWiseSet.Instance.scal);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Spa.body.transform.localScale);
        Assert.Equal(477f, Spa.body.rectTransform.anchoredPosition.y);
    }
}

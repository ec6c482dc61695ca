using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = PlayerManagment.SceneNames;

/// <summary>J13: the Spa scene's tools, triggers, eye covers, tray and drag.</summary>
public class SpaTests
{
    static SpaMaskScript Spa { get { return SpaMaskScript.Instance; } }

    static void SpaScene()
    {
        Host.Launch();
        Host.Load(S.SpaScene);
    }

    /// <summary>The pointer at a point of the screen, held or not, for one frame.</summary>
    static void Pointer(float x, float y, bool held = false)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(held);
        Engine.Step();
    }

    static Vector3 ScreenOf(GameObject go) { return go.transform.position; }

    /// <summary>The pointer over a pixel of the mask.</summary>
    static void OverMask(int x, int y) { Vector3 m = ScreenOf(Spa.mask.gameObject); Pointer(m.x + x, m.y + y); }

    [Fact]
    public void TheSoapPaintsTheMaskUnderThePointerAndGoesBack()
    {
        SpaScene();
        Texture2D mask = Spa.mask.sprite.texture;
        Assert.Equal(Color.clear, mask.GetPixel(20, 20));
        Vector2 rest = Spa.Soap.GetComponent<RectTransform>().anchoredPosition;

        Spa.ActiveBrush("Soap");
        Assert.False(Spa.OriginalSoap.activeSelf);
        OverMask(20, 20);

        Assert.Equal(Color.white, mask.GetPixel(20, 20));
        Assert.Equal(Color.white, mask.GetPixel(24, 20));
        Assert.Equal(Color.clear, mask.GetPixel(40, 40));
        Assert.Equal(ScreenOf(Spa.mask.gameObject) + new Vector3(20, 20, 0), ScreenOf(Spa.Soap));

        CommonScript.Instance.ToolResetPosition();
        Assert.True(Spa.OriginalSoap.activeSelf);
        Assert.Equal(rest, Spa.Soap.GetComponent<RectTransform>().anchoredPosition);
        OverMask(50, 50);
        Assert.Equal(Color.clear, mask.GetPixel(50, 50));
    }

    [Fact]
    public void TheCreamBrushPaintsAFadedMaskAfresh()
    {
        SpaScene();
        Texture2D mask = Spa.mask.sprite.texture;
        mask.SetPixel(50, 50, Color.black);
        Spa.mask.color = new Color(1, 1, 1, 0.5f);
        Spa.OriginalCreamMask.texture.SetPixel(10, 10, new Color(1, 0, 0, 1));

        Spa.ActiveBrush("Brush");
        OverMask(10, 10);
        Assert.Equal(Color.clear, mask.GetPixel(50, 50));
        Assert.Equal(new Color(1, 0, 0, 1), mask.GetPixel(10, 10));
        Assert.Equal(1f, Spa.mask.color.a);

        Spa.DeActiveBrush();
        PlayerManagment.IsSpaReset = true;
        Engine.Step();
        Assert.Equal(Color.clear, mask.GetPixel(10, 10));
    }

    [Fact]
    public void ShowerAndSteamLoopTheirSoundsAndTheShowerAnimatesOverTheMask()
    {
        SpaScene();
        AudioSource clock = SoundManager.Instance.GetComponents<AudioSource>()[2];
        covers().EyeCoverLeftButton();
        Spa.ActiveBrush("Shower");
        Assert.Equal("Shower", clock.clip.name);
        Assert.True(clock.isPlaying);
        Assert.True(covers().CoverLeft.activeSelf);
        Assert.False(covers().EyeLeft.activeSelf);
        OverMask(10, 10);
        OverMask(10, 10);
        Assert.False(Spa.Shower.GetComponent<Animator>().enabled);
        OverMask(10, 10);
        Assert.True(Spa.Shower.GetComponent<Animator>().enabled);

        Spa.DeActiveBrush();
        Assert.False(clock.isPlaying);
        Engine.Step();
        Assert.False(Spa.Shower.GetComponent<Animator>().enabled);

        Spa.ActiveBrush("Steam");
        Assert.Equal("Steam", clock.clip.name);
        Assert.True(PimpleRemoverTool.pimpleImg.All(p => p.GetComponent<BoxCollider>().enabled));
        Spa.DeActiveBrush();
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
        Spa.ActiveBrush("Steam");
        Pointer(at.x, at.y);
        Pointer(at.x, at.y);
        Assert.Same(Spa.Pimple_2, pimple.GetComponent<Image>().sprite);
        Spa.DeActiveBrush();

        Spa.ActiveBrush("PimpleRemover");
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
        Spa.ActiveBrush("EyeBrowRemover");
        Pointer(at.x, at.y);
        Pointer(at.x, at.y);

        Assert.True(hair.GetComponent<Rigidbody>().useGravity);
        Assert.False(EyeBrowRemoverTool.EyeBrowImage[2].GetComponent<Rigidbody>().useGravity);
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
        Spa.ActiveBrush("Cotton");
        for (int i = 0; i < 40; i++) Pointer(at.x, at.y);
        Assert.Equal(255, PowderTool.Instance.dollcolor);
        Assert.Equal(Color.white, Spa.body.color);
        Assert.Equal(Color.white, Spa.Eye.GetComponent<Image>().color);
        Spa.DeActiveBrush();
        Assert.False(Spa.body.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void EyeCoversDecideTheBlinking()
    {
        SpaScene();
        covers().EyeCoverRightButton();
        Assert.True(covers().EyeRight.activeSelf);
        Assert.False(Spa.IsEyeBlink);
        covers().EyeCoverResetRightButton();
        Assert.True(covers().CoverRight.activeSelf);
        Assert.True(Spa.IsEyeBlink);

        Assert.True(Blinks(5.1f));
        Assert.False(Spa.Eye.activeSelf);
        Spa.ActiveBrush("Steam");
        Spa.Eye.SetActive(false);
        Assert.False(Blinks(5.1f));
    }

    static bool Blinks(float seconds)
    {
        bool shown = false;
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
        Assert.Equal(3, tray.SpaInventoryToolScrollPanel.transform.childCount);
        Assert.False(tray.SpaInventoryScrollPanel.GetComponent<ScrollRect>().horizontal);
        tray.NextInventoryToolItem();
        Assert.Equal(0.5f, tray.SpaInventoryScrollbar.value);
        tray.NextInventoryToolItem();
        tray.NextInventoryToolItem();
        Assert.Equal(1f, tray.SpaInventoryScrollbar.value);
        tray.PreviousInventoryToolItem();
        Assert.Equal(0.5f, tray.SpaInventoryScrollbar.value);
    }

    [Fact]
    public void ADraggedToolFollowsThePointerAndGoesBack()
    {
        SpaScene();
        Engine.Run(1);
        Vector3 rest = ScreenOf(Spa.Brush);
        Pointer(rest.x, rest.y, held: true);
        Pointer(300, 500, held: true);
        Assert.Equal(new Vector3(300, 500, 0), ScreenOf(Spa.Brush));
        Assert.True(InventoryObject.Instance.EyeClose.activeSelf);
        Pointer(300, 500);
        Assert.Equal(rest, ScreenOf(Spa.Brush));
        Assert.False(InventoryObject.Instance.EyeClose.activeSelf);
    }

    [Fact]
    public void ResetClearsTheMaskAndReloads()
    {
        SpaScene();
        Spa.mask.sprite.texture.SetPixel(5, 5, Color.white);
        UIMenuHandler.Instance.ResetButtonClick(S.SpaScene.ToString());
        CustomPopUpScript.Instance.CustomPopUpButtonClick("1");
        Assert.Equal(Color.clear, SpaMaskScript.Instance.mask.sprite.texture.GetPixel(5, 5));
        Engine.Step();
        Assert.Equal(S.SpaScene.ToString(), UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ObjectsAreScaledToTheScreenWidth()
    {
        Host.Launch();
        Screen.width = 768;
        Host.Load(S.SpaScene);
        Assert.Equal(0.5f, ResoluationWiseSet.Instance.scal);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Spa.body.transform.localScale);
        Assert.Equal(477f, Spa.body.rectTransform.anchoredPosition.y);
    }
}

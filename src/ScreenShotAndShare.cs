/*
 * Captures the main camera's view into a texture, shows it in a preview panel, and lets the user
 * share or close it. Screenshot makes the close buttons transparent, hides the promo, stops the
 * menu animator and blocks tap-to-close, then starts CRCaptureScreenshot. That coroutine renders
 * and reads the frame, builds the preview sprite and restores the UI. CloseSSPanel hides the
 * preview and re-enables zoom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AlneZo;

public class ScreenShotAndShare : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static ScreenShotAndShare Instance;
    public Image ScreenShotImage;
    public GameObject ScreenShotPanel;
    public GameObject[] CloseOtherBtn;
    public GameObject MenuPanel;
    public GameObject TapClosePanel;
    public GameObject PhoenixPromo;

    private void Awake()
    {
        Instance = this;
    }

    public void Screenshot()
    {
        // Tap-to-close stays off until CloseSSDelay turns it back on 1.5 seconds after the
        // capture, so the preview isn't dismissed at once.
        TapClosePanel.GetComponent<Button>().enabled = false;
        NativeSharehandler.Instance.CaptureScreenShot();
        StartCoroutine(CRCaptureScreenshot());

        MenuPanel.GetComponent<Animator>().enabled = false;
        for (int i = 0; i < CloseOtherBtn.Length; i++)
        {
            CloseOtherBtn[i].GetComponent<Image>().color = new Color32(255, 255, 255, 0); // alpha 0 means transperent
        }

        if (PhoenixPromo != null)
            PhoenixPromo.SetActive(false);
    }


    /// <summary>
    /// Created at the first capture's size and reused by later captures without resizing.
    /// </summary>
    public Texture2D CapturedScreenshot { get; private set; }
    IEnumerator CRCaptureScreenshot()
    {
        // Waiting lets the UI changes made in Screenshot take effect before Camera.main renders.
        yield return new WaitForEndOfFrame();

        RenderTexture tempRT = RenderTexture.GetTemporary(Screen.width, Screen.height);

        Camera.main.targetTexture = tempRT;
        Camera.main.Render();

        yield return null;
        Camera.main.targetTexture = null;
        yield return null;
        // ReadPixels copies from RenderTexture.active, so tempRT must be active here.
        RenderTexture.active = tempRT;

        if (CapturedScreenshot == null)
        {
            CapturedScreenshot = new Texture2D(tempRT.width, tempRT.height, TextureFormat.RGB24, false);
        }

        // read into our channel
        CapturedScreenshot.ReadPixels(new Rect(0, 0, tempRT.width, tempRT.height), 0, 0);
        CapturedScreenshot.Apply();

        RenderTexture.active = null;
        RenderTexture.ReleaseTemporary(tempRT);

        // A new sprite, pivoted at its centre, is created on every capture.
        ScreenShotImage.sprite = Sprite.Create(CapturedScreenshot, new Rect(0, 0, CapturedScreenshot.width, CapturedScreenshot.height), new Vector2(.5f, .5f));

        ScreenShotPanel.SetActive(true);

        // Zoom stays off while the preview is open, and CloseSSPanel turns it back on.
        PlayerManagment.isZoomEnable = false;
        CommonScript.Instance.ResetButtonClickPress();
        if (PinchZoomPan.Instance)
            PinchZoomPan.Instance.canvas.renderMode = RenderMode.ScreenSpaceCamera;

        for (int i = 0; i < CloseOtherBtn.Length; i++)
        {
            CloseOtherBtn[i].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        if (PhoenixPromo != null)
            PhoenixPromo.SetActive(true);

        MenuPanel.GetComponent<Animator>().enabled = true;
        StartCoroutine(CloseSSDelay());

    }

    public void TaptoShare() {
        ShareButton();
    }

    public void ShareButton()
    {
        // In the editor, sharing does nothing.
        if (!Application.isEditor)
        {
            NativeSharehandler.Instance.Share();
        }
    }

    public void CloseSSPanel()
    {
        ScreenShotPanel.SetActive(false);
        PlayerManagment.isZoomEnable = true;
        if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.ReadyScene.ToString())
        {
            PhoenixAds.Instance.ShowBanner();

            // Reverts to the overlay render mode, but only in the ready scene.
            PinchZoomPan.Instance.canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        }
        PhoenixAds.Instance.AlternativeInterstitialAds(false);
    }

    IEnumerator CloseSSDelay()
    {
        yield return new WaitForSeconds(1.5f);
        TapClosePanel.GetComponent<Button>().enabled = true;
    }
}

using System.Collections;
using System.IO;
using AlneZo;
using UnityEngine;

/// <summary>
/// Saves what the screen shows to a file and shares it with the platform's share message.
/// </summary>
public class NativeSharehandler : MonoBehaviour
{
    public static NativeSharehandler Instance;
    private string screenShotPath = string.Empty;

    void Awake()
    {
        Instance = this;
    }

    public void CaptureScreenShot()
    {
        StartCoroutine(SaveScreenShot());
    }

    IEnumerator SaveScreenShot()
    {
        // The frame is read once it has been drawn.
        yield return new WaitForEndOfFrame();
        Texture2D screen = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screen.Apply();
        string path = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(path, screen.EncodeToPNG());
        screenShotPath = path;
    }

    public void Share()
    {
        string message = Application.platform == RuntimePlatform.Android ? PlayerManagment.shareMsgAndroid : PlayerManagment.shareMsgiOS;
        MobileNativeShare.ShareText(message, screenShotPath);
    }
}

/*
 * Shares a text, optionally with an image file. Off Android, the text and path go straight to
 * iOSShareSheet.Share. On Android, an ACTION_SEND intent carries the text, plus a file URI stream
 * when a path is given. The intent is started from Unity's current activity.
 */
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// Shares a text, with an image when a path is given: Android's share intent, the share sheet
    /// elsewhere.
    /// </summary>
    public static class MobileNativeShare
    {
        public static void ShareText(string text, string imagePath)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                iOSShareSheet.Share(text, imagePath);
                return;
            }
            using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
            using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
            {
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
                // With a path, the intent carries an image and is typed image/png; without one, it
                // is plain text.
                if (imagePath != string.Empty)
                {
                    using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                    {
                        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath));
                    }
                    intentObject.Call<AndroidJavaObject>("setType", "image/png");
                }
                else
                {
                    intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                }
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                // setAction, putExtra and setType return the intent, and those results are
                // ignored. The intent object itself is started.
                currentActivity.Call("startActivity", intentObject);
            }
        }
    }
}

/*
 * Runs a named Java static method on the Android UI thread through the current Unity activity, and
 * passes the given arguments to it.
 */
using UnityEngine;

namespace AlneZo
{
    internal static class AndroidUtil
    {
        internal static void CallJavaStaticMethod(string className, string method, params object[] args)
        {
            AndroidJavaObject player;
            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                player = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            var targetClass = new AndroidJavaClass(className);
            // The player reference is released right after the runnable is posted. The runnable
            // holds only the class, and it disposes the class after making the call.
            player.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                targetClass.CallStatic(method, args);
                targetClass.Dispose();
            }));
            player.Dispose();
        }
    }
}

/*
 * Opens the Facebook link for the current platform. On Android it asks the PackageManager, through
 * JNI, whether the package com.facebook.katana is installed: if it is, the app link is opened,
 * otherwise the page link. On iPhone the page link is always used, and on other platforms nothing
 * happens.
 */
using AlneZo;
using UnityEngine;
using UnityEngine.UI;

public class FacebookLike : MonoBehaviour
{
    public void FaceookButton()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (checkPackageAppIsPresent("com.facebook.katana"))
            {
                Application.OpenURL(PlayerManagment.FbAppAndroidId);
            }
            else
            {
                Application.OpenURL(PlayerManagment.FacebookPageLink);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(PlayerManagment.FacebookPageLink);
        }
    }

    //to check facebook app present or not
    bool checkPackageAppIsPresent(string package)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Gets the current Unity activity, which is needed to reach the Android
            // PackageManager.
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

            // With flags 0, the loop walks every installed package and returns true at the first
            // exact name match.
            AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

            int size = appList.Call<int>("size");
            for (int i = 0; i < size; i++)
            {
                AndroidJavaObject javaObject = appList.Call<AndroidJavaObject>("get", i);
                string p = javaObject.Get<string>("packageName");
                if (p.CompareTo(package) == 0)
                {
                    return true;
                }
            }
        }
        // Also reached on any non-Android platform and when no package matches.
        return false;
    }

    public void ButtonClickSound()
    {
        // Does nothing when no SoundManager instance exists.
        if (SoundManager.Instance == null)
            return;
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonSound, true, 1f);
    }
}

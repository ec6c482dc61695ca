/*
 * Scene-level helper used by the UI. On scene start it sets the touch mode and shows the banner,
 * and it also plays the click sound and manages the shared one-press flag. It handles popup
 * buttons, internet checks, text sharing and a check of time elapsed since the first stored
 * timestamp. State lives in PlayerManagment statics and in PlayerPrefs through DatabaseScript, so
 * values carry across scenes and launches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AlneZo;

public class CommonScript : MonoBehaviour
{
    public static CommonScript Instance;
    void Awake()
    {
        // Each scene's copy replaces Instance when it wakes. The press flag is cleared so that a
        // press left over from the previous scene cannot keep buttons blocked.
        Instance = this;
        ResetButtonClickPress();
    }

    void Start()
    {

        // Multi-touch is on only in ReadyScene. The enum member's name must match the loaded
        // scene's name exactly for this comparison to work.
        if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.ReadyScene.ToString())
        {
            Input.multiTouchEnabled = true;
        }
        else
        {
            Input.multiTouchEnabled = false;
        }

        // The banner is shown only if IsAPILoad is already true when Start runs; a later change
        // has no effect here.
        if (PlayerManagment.IsAPILoad==true) {
                    PhoenixAds.Instance.ShowBanner ();
        }
    }

    public void ButtonClickSound()
    {
        // Returns quietly when no SoundManager exists.
        if (SoundManager.Instance == null)
        {
            return;
        }
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonSound);
    }


    /// <summary>
    /// Returns true from a SetButtonClickEnable call until the next ResetButtonClickPress, so click
    /// handlers can ignore further presses in between.
    /// </summary>
    public bool IsButtonClickEnable()//Use in all button click
    {
        return PlayerManagment.isOneTimeButtonPressed;
       
    }

    public void SetButtonClickEnable()//Use in all button click continue
    {
        PlayerManagment.isOneTimeButtonPressed = true;
    }

    public void ResetButtonClickPress()//Common button click false trigger
    {
        PlayerManagment.isOneTimeButtonPressed=false;
    }

    public void ToolResetPosition()
    {
        // Scenes other than spa and make-up are left untouched. The named singletons must exist in
        // the matching scene.
        if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.SpaScene.ToString())
        {
            SpaMaskScript.Instance.DeActiveBrush();
        }
       else if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.MakeUpScene.ToString())
        {
            EyeLinerDraw.Instance.DeActiveLinerBrush();
            EyeShadowDraw.Instance.DeActiveShadowBrush();
            ChicksDraw.Instance.DeActiveChicksBrush();
            LipsTickDraw.Instance.DeActiveShadowBrush();
        }
    }

    public void HomeScreenRemovePopUpDone()
    {
        // Starts the remove-ads purchase, passing index 0 for this purchase type.
        PhoenixIAPSystem.Instance.PurchaseButton(PlayerManagment.TypeOfPurchase.RemoveAds,0);
    }

    public void VersionHardPopUpDone()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Stores the current remote version as the acknowledged one, so VersionUpdater stops
            // showing the popup for that version.
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KHardPopUpVersion, PlayerManagment.VersionAndroid);
        } else {
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KHardPopUpVersion, PlayerManagment.VersioniOS);
        }
    }

    public void HomeScreenMoreGamesPopUpDone()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL(PlayerManagment.AppStoreHomepage);
                break;

            case RuntimePlatform.Android:
                Application.OpenURL(PlayerManagment.PlayStoreHomepage);
                break;
        }
    }

    public bool IsInternetConnected()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {

            // In the editor, the in-game custom popup is shown. On devices, NativeType is set to
            // Internet before the native request is raised. In either case the caller gets false.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
				CustomPopUpScript.CustomPopUpTitle = PlayerManagment.Internettitle;
				CustomPopUpScript.CustomPopUpMsg = PlayerManagment.InternetMessage;
				CustomPopUpScript.CustomPopupButton = CustomPopUpScript.CustompopButtonType.OneButton;
				CustomPopUpScript.CustomPopUpButtonText0 = PlayerManagment.InternetButtonContent;
				CustomPopUpScript.CustomPopUpButtonClickEvent = string.Empty;
				CustomPopUpScript.Instance.CustomPopUp ();
            } else {
                PlayerManagment.NativeType = PlayerManagment.NativePopType.Internet;
                AlneZo.MobileNativeRequest.NativeRequest ();
            }

            return false;
        }
        return true;
    }


    // call for button share message
    public void ShareMessage()
    {
        // Nothing is shared in the editor. Android sends a plain-text ACTION_SEND intent through
        // the current activity, and other platforms use the native share with the iOS message.
        if (!Application.isEditor)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
                {
                    using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
                    {
                        // The using blocks release the Java references returned by the chained
                        // Intent setters. intentObject itself stays valid until its own block
                        // ends.
                        using (intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"))) { }

                        using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), PlayerManagment.shareMsgAndroid)) { }
                        using (intentObject.Call<AndroidJavaObject>("setType", "text/plain")) { }

                        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                        currentActivity.Call("startActivity", intentObject);
                        currentActivity.Dispose();
                        unity.Dispose();
                    }
                }
            }
            else
            {
                MobileNativeShare.ShareText(PlayerManagment.shareMsgiOS, string.Empty);
            }
        }
    }

    public bool IsPhoenixPopLoadSec()
    {
        // The first call saves the current time in ticks, and it also saves a threshold of 604800
        // seconds if none is stored yet. The method returns true once that many seconds have
        // passed. For example, after 259200 seconds, 259200 < 604800, so it returns false.
        string apiLastTime = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime);

        if (apiLastTime == string.Empty)
        {
            apiLastTime = DateTime.Now.Ticks.ToString();
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, apiLastTime);
        }

        DateTime apilastTimes = new DateTime(Convert.ToInt64(apiLastTime));


        string loadPhoenixPopup = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KInterSkipLoadSec);

        if (loadPhoenixPopup == string.Empty)
        {
            loadPhoenixPopup = "604800";
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterSkipLoadSec, loadPhoenixPopup);
        }


        if (DateTime.Now.Subtract(apilastTimes).TotalSeconds >= Convert.ToDouble(loadPhoenixPopup))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

/*
 * Drives the splash and home menu. Awake publishes the static Instance and seeds the reset flags
 * in PlayerManagment; Start syncs the music and sound icons, may request a remove-ads popup and,
 * on the splash scene, sets up the social/restore button and cross promo. Each button handler
 * writes PlayerManagment flags before calling SceneManager.LoadScene, so the flags are set before
 * the new scene loads. The trailing structs are serializable app-list records.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AlneZo;

public class SplashHandler : MonoBehaviour
{
    #region PUBLIC_VARURABLES
    /// <summary>
    /// Assigned in Awake without any duplicate check, so with several instances the last one to
    /// wake is the one stored.
    /// </summary>
    public static SplashHandler Instance;
    //[-------Toggle--------]
    [Header("-------Toggle--------")]
    public Image MusicBtnToggle;
    public Image SoundBtnToggle;
    public Sprite BT_Music_Off;
    public Sprite BT_Music_On;
    public Sprite BT_Sound_Off;
    public Sprite BT_Sound_On;
    /// <summary>
    /// Hidden on the splash scene in Start and shown again one second later only when not running
    /// on Android.
    /// </summary>
    public GameObject FacebookButton;
    public Image MenuFacebookRestore;
    public Sprite FacebookImage;
    public Sprite RestoreImage;
    //[---ResetImages----]
    [Header("-------ResetImages--------")]
    public Sprite ChicksSprite;
    public Sprite EyeShadowSprite;
    public Sprite EyeLinerSprite;
    public Sprite LipstickSprite;
    #endregion
    #region PRIVATE_METHODS
    private void Awake()
    {
        Instance = this;
        // Spa reset starts on while makeup and dress-up resets start off; SceneSelectionButton
        // turns the matching flag on for whichever scene is picked.
        PlayerManagment.IsSpaReset = true;
        PlayerManagment.IsMakeUpReset = false;
        PlayerManagment.IsDressUpReset = false;

    }
    void Start()
    {
        UpdateMusicButtons(true);
        UpdateMuteButtons(true);
        CommonScript.Instance.ResetButtonClickPress();
        RemovePopUpHomeScreen();
        if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.SplashScene.ToString())
        {
            FacebookButton.SetActive(false);
            if (Application.platform != RuntimePlatform.Android)
            {
                MenuFacebookRestore.sprite = RestoreImage;
                StartCoroutine(DelayFacebookBtnVisible());

            }
            else
            {
                MenuFacebookRestore.sprite = FacebookImage;
            }
        }

        // Both the interstitial call and the cross promo are skipped unless IsAPILoad is set, and
        // cross promo also needs the splash scene.
        if (PlayerManagment.IsAPILoad)
        {
            PhoenixAds.Instance.AlternativeInterstitialAds(false);
            if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.SplashScene.ToString())
            {
                PhoenixCrossPromo.Instance.ShowCrossPromoUI();
            }
        }


    }
    IEnumerator DelayFacebookBtnVisible()
    {
        yield return new WaitForSeconds(1f);
        FacebookButton.SetActive(true);
    }
    /// <summary>
    /// Only on the splash scene. Off Android, online, with isRemovePopUpShow set, IsRemoveAdsAgain
    /// true and AdblockDeactived false, a remove-ads native popup may be requested; if that test
    /// fails for any other reason while isRemovePopUpShow is set, notifications are registered
    /// instead. The flag itself is not cleared here.
    /// </summary>
    private void RemovePopUpHomeScreen()
    {
        if (SceneManager.GetActiveScene().name == PlayerManagment.SceneNames.SplashScene.ToString())
        {
            if (Application.platform != RuntimePlatform.Android &&
                Application.internetReachability != NetworkReachability.NotReachable &&
                PlayerManagment.isRemovePopUpShow &&
                PhoenixAds.Instance.IsRemoveAdsAgain() && !PhoenixAds.Instance.AdblockDeactived())
            {
                // Random.Range with int bounds excludes the maximum, so i is 0, 1 or 2 and only 1
                // (one chance in three) requests the popup.
                int i = Random.Range(0, 3);
                if (i == 1)
                {
                    PlayerManagment.NativeType = PlayerManagment.NativePopType.HomeRemoveAds;
                    MobileNativeRequest.NativeRequest();
                }


            }
            else if (PlayerManagment.isRemovePopUpShow)
            {
                PhoenixNotification.Instance.RegisterNotification();
            }

        }

    }
    public void PlayButton()
    {
        PlayerManagment.IsPrivousSceneLoad = false;
        PlayerManagment.isSceneChange = true;
        ResetMasterReset();
    }
    /// <summary>
    /// Stores -1 in LensIndex, then wipes each of the four sprites' textures by reading every
    /// pixel, setting it to Color.clear, writing it back and calling Apply so the rendered copy
    /// updates. GetPixels covers the whole texture rather than the sprite's rectangle, so a texture
    /// shared with other sprites is cleared entirely, and the textures must be readable or
    /// GetPixels throws. SceneSelection loads only after all four are cleared.
    /// </summary>
    private void ResetMasterReset()
    {
        PlayerManagment.LensIndex = -1;
        Color[] chicksPixels = ChicksSprite.texture.GetPixels();
        for (int i = 0; i < chicksPixels.Length; i++)
        {
            chicksPixels[i] = Color.clear;
        }
        ChicksSprite.texture.SetPixels(chicksPixels);
        ChicksSprite.texture.Apply();
        Color[] eyeShadowPixels = EyeShadowSprite.texture.GetPixels();
        for (int i = 0; i < eyeShadowPixels.Length; i++)
        {
            eyeShadowPixels[i] = Color.clear;
        }
        EyeShadowSprite.texture.SetPixels(eyeShadowPixels);
        EyeShadowSprite.texture.Apply();
        Color[] eyeLinerPixels = EyeLinerSprite.texture.GetPixels();
        for (int i = 0; i < eyeLinerPixels.Length; i++)
        {
            eyeLinerPixels[i] = Color.clear;
        }
        EyeLinerSprite.texture.SetPixels(eyeLinerPixels);
        EyeLinerSprite.texture.Apply();
        Color[] lipstickPixels = LipstickSprite.texture.GetPixels();
        for (int i = 0; i < lipstickPixels.Length; i++)
        {
            lipstickPixels[i] = Color.clear;
        }
        LipstickSprite.texture.SetPixels(lipstickPixels);
        LipstickSprite.texture.Apply();

        SceneManager.LoadScene(PlayerManagment.SceneNames.SceneSelection.ToString());
    }
    /// <summary>
    /// Called with true (as Start does), it only syncs the icon; with false it toggles music first.
    /// The sprite is then picked from IsMusicOff, and UpdateMuteButtons does the same for mute.
    /// </summary>
    public void UpdateMusicButtons(bool IsStart)
    {
        if (!IsStart)
        {
            SoundManager.Instance.ToggleMusic();

        }
        if (SoundManager.Instance.IsMusicOff())
        {
            MusicBtnToggle.sprite = BT_Music_Off;
        }
        else
        {
            MusicBtnToggle.sprite = BT_Music_On;
        }
    }
    public void UpdateMuteButtons(bool IsStart)
    {
        if (!IsStart)
        {
            SoundManager.Instance.ToggleMute();
        }
        if (SoundManager.Instance.IsMuted())
        {
            SoundBtnToggle.sprite = BT_Sound_Off;
        }
        else
        {
            SoundBtnToggle.sprite = BT_Sound_On;
        }
    }
    public void RateUsButton()
    {
        PhoenixNativeSystem.Instance.RateUsButton();

    }
    public void MoreGameButton()
    {
        PhoenixNativeSystem.Instance.MoreGamesButton();

    }
    public void RemoveAdsButton()
    {
        PhoenixIAPSystem.Instance.PurchaseButton(PlayerManagment.TypeOfPurchase.RemoveAds, 0);
    }
    /// <summary>
    /// Off Android this restores purchases; on Android it opens the social link through
    /// FaceookButton, matching the sprite Start gives MenuFacebookRestore.
    /// </summary>
    public void ReStoreButton()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
           

            PhoenixIAPSystem.Instance.RestoreButton();
        }
        else
        {
            FaceookButton();
        }

    }

    /// <summary>
    /// On Android, opens FbAppAndroidId when checkPackageAppIsPresent finds the package and
    /// FacebookPageLink otherwise; the Windows editor always opens FacebookPageLink; any other
    /// platform does nothing.
    /// </summary>
    public void FaceookButton()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (checkPackageAppIsPresent("com.facebook.katana") == true)
            {
                Application.OpenURL(PlayerManagment.FbAppAndroidId);
            }
            else
            {
                Application.OpenURL(PlayerManagment.FacebookPageLink);
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Application.OpenURL(PlayerManagment.FacebookPageLink);
        }
        else
        {

        }
    }
    /// <summary>
    /// Android only: fetches the installed-package list through JNI and compares each packageName
    /// with the argument, returning true on the first match; one JNI call per entry, so cost grows
    /// with the package count. No match, and every non-Android platform, yields false.
    /// </summary>
    bool checkPackageAppIsPresent(string package)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
            int num = appList.Call<int>("size");
            for (int i = 0; i < num; i++)
            {
                AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
                string packageNew = appInfo.Get<string>("packageName");
                if (packageNew.CompareTo(package) == 0)
                {
                    return true;
                }
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return false;
        }
        else
        {
            return false;
        }


        return false;
    }
    /// <summary>
    /// Returns at once while CommonScript reports a click already taken, otherwise claims it so
    /// repeated taps are ignored. IsMakeUpReset is cleared, then the chosen scene's flag is set:
    /// DressUpScene also resets DressUpButtonSelectedIndex to 0, MakeUpScene and SpaScene set their
    /// own flag, and any other name sets none. Popup and scene-change flags follow, then an
    /// interstitial call and the load.
    /// </summary>
    public void SceneSelectionButton(string nextScene)
    {
        if (CommonScript.Instance.IsButtonClickEnable())
        {
            return;
        }
        CommonScript.Instance.SetButtonClickEnable();
        PlayerManagment.IsMakeUpReset = false;
        if (nextScene == PlayerManagment.SceneNames.DressUpScene.ToString())
        {
            PlayerManagment.DressUpButtonSelectedIndex = 0;
            PlayerManagment.IsDressUpReset = true;
        }
        else if (nextScene == PlayerManagment.SceneNames.MakeUpScene.ToString())
        {
            PlayerManagment.IsMakeUpReset = true;

        }
        else if (nextScene == PlayerManagment.SceneNames.SpaScene.ToString())
        {
            PlayerManagment.IsSpaReset = true;
        }
        PlayerManagment.isRemovePopUpShow = true;
        PlayerManagment.IsPrivousSceneLoad = false;
        PlayerManagment.isSceneChange = true;
        PhoenixAds.Instance.AlternativeInterstitialAds(false);
        SceneManager.LoadScene(nextScene);      
    }
    /// <summary>
    /// Unlike SceneSelectionButton, it has no click guard and sets no reset flags;
    /// isRemovePopUpShow lets RemovePopUpHomeScreen act on the splash scene.
    /// </summary>
    public void GoHomeButton()
    {
        PlayerManagment.isRemovePopUpShow = true;
        PlayerManagment.isSceneChange = true;
        PhoenixAds.Instance.AlternativeInterstitialAds(false);
        SceneManager.LoadScene(PlayerManagment.SceneNames.SplashScene.ToString());
    }
    public void ShareApp()
    {
        CommonScript.Instance.ShareMessage();
    }
    #endregion
}

#region STRUCT_DEFINITION
/// <summary>
/// Apps holds one name and MarketingRootObject a List of them, while MarketDownloadRootObject keeps
/// an array of name-and-date pairs with the date stored as text.
/// </summary>
[System.Serializable]
public struct Apps
{
	public string App;
}
[System.Serializable]
public struct MarketingRootObject
{
	public List<Apps> Apps;
}
[System.Serializable]
public struct MarketDownloadApp
{
	public string App;
	public string Date;
}
[System.Serializable]
public struct MarketDownloadRootObject
{
	public MarketDownloadApp[] Apps;
}
#endregion

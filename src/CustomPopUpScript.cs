/*
 * Shows one shared popup panel whose content comes from static fields. Callers set the title,
 * message, button texts, button type and click-event key, then call CustomPopUp on Instance.
 * CustomPopUp hides the title and all three buttons, then turns back on only the title (if set)
 * and the buttons for the current layout. Each button passes a string to CustomPopUpButtonClick,
 * which closes the panel, resets PlayerManagment.NativeType and runs the action that matches the
 * stored event key and that string.
 */
using AlneZo;
using UnityEngine;
using UnityEngine.UI;

public class CustomPopUpScript : MonoBehaviour
{
    public enum CustompopButtonType
    {
        OneButton,
        TwoButton
    }

    /// <summary>
    /// Defaults to TwoButton and, being static, keeps whatever value the last caller set until it
    /// is changed again.
    /// </summary>
    public static CustompopButtonType CustomPopupButton = CustompopButtonType.TwoButton;

    [Header("*** Custom Popup ***")]
    #region Custom Popup
    public GameObject GameCustomPopupPanel;

    public Text PopUpText;
    public Text TitleText;
    /// <summary>
    /// Needs at least three entries, each with a Text on its first child: index 0 is the
    /// single-button layout, indexes 1 and 2 are the two-button layout.
    /// </summary>
    public GameObject[] PopUpButtons;

    internal static string CustomPopUpTitle = string.Empty;
    internal static string CustomPopUpMsg = string.Empty;
    internal static string CustomPopUpButtonText0 = string.Empty;
    internal static string CustomPopUpButtonText1 = string.Empty;
    internal static string CustomPopUpButtonText2 = string.Empty;
    /// <summary>
    /// Compared against fixed keys in CustomPopUpButtonClick and never cleared there, so callers
    /// must set it before every popup or the previous key is reused.
    /// </summary>
    internal static string CustomPopUpButtonClickEvent = string.Empty;
    public static CustomPopUpScript Instance;
    internal static bool IsCustomPopUpOpen;

    private void Awake()
    {
        // Whichever instance awakes last becomes the shared Instance.
        Instance = this;
    }

    public void CustomPopUp()
    {
        // Everything is hidden first so that nothing from a previous layout stays visible.
        TitleText.gameObject.SetActive(false);
        
        PopUpButtons[0].SetActive(false);
        PopUpButtons[1].SetActive(false);
        PopUpButtons[2].SetActive(false);

        // An empty title leaves the title hidden.
        if (CustomPopUpTitle != string.Empty)
        {
            TitleText.gameObject.SetActive(true);
            TitleText.text = CustomPopUpTitle;
        }

        // Only the two enum values exist, so one of these branches always runs.
        if (CustomPopupButton == CustompopButtonType.TwoButton)
        {
            PopUpButtons[1].transform.GetChild(0).GetComponent<Text>().text = CustomPopUpButtonText1;
            PopUpButtons[2].transform.GetChild(0).GetComponent<Text>().text = CustomPopUpButtonText2;

            PopUpButtons[1].SetActive(true);
            PopUpButtons[2].SetActive(true);
        }
        else if (CustomPopupButton == CustompopButtonType.OneButton)
        {
            PopUpButtons[0].SetActive(true);
            PopUpButtons[0].transform.GetChild(0).GetComponent<Text>().text = CustomPopUpButtonText0;
        }

        PopUpText.text = CustomPopUpMsg;

        GameCustomPopupPanel.SetActive(true);
    }

    public void CustomPopUpButtonClick(string otherParam)
    {
        // The panel closes before any action runs, whatever button was pressed.
        GameCustomPopupPanel.SetActive(false);

        PlayerManagment.NativeType = PlayerManagment.NativePopType.None;

        // For most keys, otherParam "1" is the confirming button. For example, "RemoveAds" with
        // "0" only closes the panel.
        if (CustomPopUpButtonClickEvent == "RemoveAds" && otherParam == "1")
        {
            // Remove Ads
            if (Application.platform == RuntimePlatform.Android)
            {
                PlayerManagment.IAPPurchaseProductID = PlayerManagment.RemoveAdsAndroidPurchaseKey;
            }
            else
            {
                PlayerManagment.IAPPurchaseProductID = PlayerManagment.RemoveAdsiOSPurchaseKey;
            }
            PlayerManagment.IAPCurrentTypeOfPurchase = PlayerManagment.TypeOfPurchase.RemoveAds;
            // All purchase fields are filled in before PurchaseItem is called.
            PlayerManagment.IAPCurrentCoinBuyIndex = 0;

            PhoenixIAPManager.Instatnce.PurchaseItem();
        }

        // Runs for any otherParam and stores the current app version under KRateUsVersion.
        if (CustomPopUpButtonClickEvent == "RateNowTemp")
        {
            PlayerManagment.isThisTimeSkipRating = true;

            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion, Application.version, true);
        }

        if (CustomPopUpButtonClickEvent == "GoHomeTemp" && otherParam == "1")
        {
            UIMenuHandler.Instance.HomeButtonDone();
        }

        if (CustomPopUpButtonClickEvent == "ResetPageTemp" && otherParam == "1")
        {
            UIMenuHandler.Instance.ResetButtonDone();
        }

        if (CustomPopUpButtonClickEvent == "MoreGamesTemp" && otherParam == "1")
        {
            CommonScript.Instance.HomeScreenMoreGamesPopUpDone();
        }

        if (CustomPopUpButtonClickEvent == "HomeRemovePopTemp" && otherParam == "1")
        {
            CommonScript.Instance.HomeScreenRemovePopUpDone();
        }

        if (CustomPopUpButtonClickEvent == "VersionHardPopTemp")
        {
            // Only the three button values "0", "1" and "2" trigger the action; any other value
            // does nothing.
            if (otherParam == "1" || otherParam == "0" || otherParam == "2")
            {
                CommonScript.Instance.VersionHardPopUpDone();
            }
        }

        if (CustomPopUpButtonClickEvent == "OneImp" || CustomPopUpButtonClickEvent == "SuccessImp")
        {
            // Stores the current local time as a ticks string, whatever button was pressed.
            PlayerManagment.GameInterstitialTime = System.DateTime.Now.Ticks.ToString();
        }

        if (CustomPopUpButtonClickEvent == "Permission")
        {
            PhoenixAndroidPermission.Instance.AndroidPermissionPage();
        }
    }

    /// <summary>
    /// Closes the panel without running any event action.
    /// </summary>
    public void CustomPopUpClose()
    {
        PlayerManagment.NativeType = PlayerManagment.NativePopType.None;
        GameCustomPopupPanel.SetActive(false);
    }
    #endregion

    public void ButtonClickSound()
    {
        CommonScript.Instance.ButtonClickSound();
    }
}

/*
 * Turns PlayerManagment.NativeType into one pop-up and opens it. NativeRequest picks the title,
 * message, button texts and click-event name for the type. OneButton or TwoButton then sets the
 * layout and button texts, and Show copies the rest into CustomPopUpScript's static fields before
 * opening it. Callers set NativeType first, as PhoenixNativeSystem does. A type with no case here
 * opens nothing.
 */
namespace AlneZo
{
    /// <summary>
    /// Opens the pop-up for PlayerManagment.NativeType through CustomPopUpScript, with
    /// PlayerManagment's texts. The event names are the ones CustomPopUpButtonClick acts on;
    /// button 0 is the one-button layout, 1 and 2 the two-button layout.
    /// </summary>
    public static class MobileNativeRequest
    {
        public static void NativeRequest()
        {
            switch (PlayerManagment.NativeType)
            {
                case PlayerManagment.NativePopType.CompulsoryRating:
                    // The compulsory rating has only the rate button, so there is no later choice.
                    // Its title is RatingTitle with GameName appended directly.
                    OneButton(PlayerManagment.RatingTitle + PlayerManagment.GameName, PlayerManagment.RatingMessage, PlayerManagment.RatingRateNowButtonContent, "RateNowTemp");
                    break;
                case PlayerManagment.NativePopType.RatingButton:
                    TwoButton(PlayerManagment.RatingTitle + PlayerManagment.GameName, PlayerManagment.RatingMessage, PlayerManagment.RatingRateNowButtonContent, PlayerManagment.RatingLaterButtonContent, "RateNowTemp");
                    break;
                case PlayerManagment.NativePopType.GoHome:
                    TwoButton(PlayerManagment.GoHomeTitle, PlayerManagment.GoHomeMessage, PlayerManagment.GoHomeButtonContent, PlayerManagment.GoHomeNoButtonContent, "GoHomeTemp");
                    break;
                case PlayerManagment.NativePopType.ResetPage:
                    TwoButton(PlayerManagment.ResetPageTitle, PlayerManagment.ResetPageMessage, PlayerManagment.ResetPageButtonContent, PlayerManagment.ResetPageNoButtonContent, "ResetPageTemp");
                    break;
                case PlayerManagment.NativePopType.HomeRemoveAds:
                    TwoButton(PlayerManagment.HomeRemoveAdsTitle, PlayerManagment.HomeRemoveAdsMessage, PlayerManagment.HomeRemoveAdsButtonContent, PlayerManagment.HomeRemoveAdsNoButtonContent, "HomeRemovePopTemp");
                    break;
                case PlayerManagment.NativePopType.MoreGamesShow:
                    TwoButton(PlayerManagment.MoreGamesTitle, PlayerManagment.MoreGamesMessage, PlayerManagment.MoreGamesButtonContent, PlayerManagment.MoreGamesNoButtonContent, "MoreGamesTemp");
                    break;
                case PlayerManagment.NativePopType.Internet:
                    // Internet and CrossPromoInfo pass an empty event name, while every other case
                    // names one.
                    OneButton(PlayerManagment.Internettitle, PlayerManagment.InternetMessage, PlayerManagment.InternetButtonContent, string.Empty);
                    break;
                case PlayerManagment.NativePopType.VersionHard:
                    // VersionHard and VersionSoft share the title and the event name
                    // "VersionHardPopTemp". The hard one has a single force button, and the soft
                    // one adds a no button. The message depends on the platform.
                    OneButton(PlayerManagment.HardUpdateTitle, UpdateMessage(), PlayerManagment.HardUpdateForceButtonContent, "VersionHardPopTemp");
                    break;
                case PlayerManagment.NativePopType.VersionSoft:
                    TwoButton(PlayerManagment.HardUpdateTitle, UpdateMessage(), PlayerManagment.HardUpdateButtonContent, PlayerManagment.HardUpdateNoButtonContent, "VersionHardPopTemp");
                    break;
                case PlayerManagment.NativePopType.Permission:
                    OneButton(PlayerManagment.PermissionTitle, PlayerManagment.PermissionMessage, PlayerManagment.PermissionButtonContent, "Permission");
                    break;
                case PlayerManagment.NativePopType.CrossPromoInfo:
                    OneButton(PlayerManagment.CrossPromoInfoTitle, PlayerManagment.CrossPromoInfoMessage, PlayerManagment.CrossPromoInfoButtonContent, string.Empty);
                    break;
            }
        }

        static string UpdateMessage()
        {
            // Only Android gets the Android text; every other platform, the editor included, gets
            // the iOS text.
            return UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android ? PlayerManagment.HardAnroidMsg : PlayerManagment.HardiOSMsg;
        }

        static void OneButton(string title, string message, string button, string clickEvent)
        {
            // This layout sets only text 0. Texts 1 and 2 keep whatever an earlier two-button
            // pop-up left in them.
            CustomPopUpScript.CustomPopupButton = CustomPopUpScript.CustompopButtonType.OneButton;
            CustomPopUpScript.CustomPopUpButtonText0 = button;
            Show(title, message, clickEvent);
        }

        static void TwoButton(string title, string message, string yesButton, string noButton, string clickEvent)
        {
            // Text 0 is left unchanged here; only the two-button texts are written.
            CustomPopUpScript.CustomPopupButton = CustomPopUpScript.CustompopButtonType.TwoButton;
            CustomPopUpScript.CustomPopUpButtonText1 = yesButton;
            CustomPopUpScript.CustomPopUpButtonText2 = noButton;
            Show(title, message, clickEvent);
        }

        static void Show(string title, string message, string clickEvent)
        {
            CustomPopUpScript.CustomPopUpTitle = title;
            CustomPopUpScript.CustomPopUpMsg = message;
            CustomPopUpScript.CustomPopUpButtonClickEvent = clickEvent;
            // The pop-up is opened last, after the layout, the button texts, the title, the
            // message and the event are all set.
            CustomPopUpScript.Instance.CustomPopUp();
        }
    }
}

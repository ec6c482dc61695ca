/*
 * Global static state shared across scenes. It holds scene names, UI and reset flags, selected
 * item indices, ad and purchase settings, popup texts, version data, and enums for the native
 * popup and purchase kinds. Numeric settings are kept as strings and converted by whoever reads
 * them, as VersionUpdater does with the version fields. Nothing here is saved on its own; data
 * backed by PlayerPrefs goes through DatabaseScript.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerManagment : MonoBehaviour
{
    /// <summary>
    /// Members are compared with the active scene's name through ToString, so each one must match a
    /// scene name exactly.
    /// </summary>
    public enum SceneNames
    {
        SplashScene,
        SpaScene,
        MakeUpScene,
        DressUpScene,
        ReadyScene,
        SceneSelection
    }
    /// <summary>
    /// Because these flags are static, they keep their values across scene loads until they are
    /// changed.
    /// </summary>
    internal static bool IsPlay = true, IsScrolllerp = false, IsBottomScroll = false, IsLensScroll = false, IsItemChange = false , IsJeans = false, IsMakeUpscroll = false, IsPrivousSceneLoad = false;

    internal static int MakeUpSelectedIndex = 0 , DressUpSelectedIndex = 0, SpaSelectedIndex = 0, DressUpButtonSelectedIndex = 0;

    /// <summary>
    /// isOneTimeButtonPressed is set and cleared by the button helpers in CommonScript.
    /// IsArrayManager lets only the first ArrayManager register itself.
    /// </summary>
    internal static bool isOneTimeButtonPressed = false,//false value trigger after sound play buttonsound
     IsOneTimeCommon = false, IsOneTimeSound = false, IsOneTimeNotification = false, IsOneTimeAdsLoad = false,
        IsOneTimeGameServiceSetting = false, IsOneTimeRatingLoad = false, IsOneTimeIAP = false, IsAPILoad = false, IsOneTimeMarketingLoad = false, IsOneTimePermissionLoad = false, IsGameOneTimeOpen = false,
        IsArrayManager = false;

    internal static int dressIndx = 0, hairIndx = 0, backIndx = 0, banglesIndx = -1, waistbandIndx = -1,
        necklessIndx = -1, BindiIndx = -1, NoseringIndx = -1, TikaIndx= -1, earringIndx=-1, LensIndex = -1;

    internal static bool isZoomEnable = true, IsDressUpReset = false;
    public static bool IsSpaReset = false, IsMakeUpReset = false;

    //Game info
    internal static string GameName = "Rani Padmavati Makeover" , BundleId = "com.alnezo.ranipadmavati";

    //removeAds
    internal static string RemoveAdsAndroidPurchaseKey = "com.alnezo.ranipadmavati.adblock", RemoveAdsiOSPurchaseKey = "com.alnezo.ranipadmavati.activeadblock", IosAppId = "0000000000";

    //our Store
    internal static bool IsOurStoreLoad = false;
    internal static string OurAPIGetLink = "https://games.example:4000/admin/pkeyword/unity_ranipadmavati" , APIOurStoreLink = string.Empty;

    internal static int OurStoreItemLenght = 0;
    /// <summary>
    /// Shared list of more-games entries. It is created once and, being static, lasts for the whole
    /// session.
    /// </summary>
    internal static List<MoreGameDetails> moreList = new List<MoreGameDetails>();

    internal static string LocalNotiLeaveMsg = string.Empty;
    
    //Admin controll
    internal static bool IsAdsShow = true, IsBannerShow = true, IsAdminAdsShow = true;

    //AdBlockTime and Admob Time
    internal static string AdblockTimeInSec= string.Empty, MinimumInterstitialShowInSec= string.Empty, GameStartTime = string.Empty, GameInterstitialTime = string.Empty,
        InterstitialInterval = "45" , RemoveAdsPopupShowInSec = "1296000";

    //Admob ads Controll for
    internal static int GamePlayLastInterstitialLoad = 0 , InterstitialCounter = 0 ;

    //pageinterstitial count
    internal static string InterCloseSkipPopUp = "2";

    internal static bool isGameOpenFirstTime = false;
    internal static bool isSceneChange = false;


    //page interstitial
    internal static string PageInterstitialDelay = "4";
    internal static bool isOneTimeSplashAdsShow = false;

    
    //IAPSystem
    internal static string IAPPurchaseProductID = string.Empty;

    internal static int IAPCurrentCoinBuyIndex = 0;

    internal static TypeOfPurchase IAPCurrentTypeOfPurchase = TypeOfPurchase.CoinBuy;

    internal static string RemoveAdsPrice = string.Empty;

    /// <summary>
    /// Hex colour string that includes the leading #.
    /// </summary>
    internal static string PhoenixAdblockColor = @"#ffffff"; //for iap button

    /// <summary>
    /// The share messages start empty, so CommonScript.ShareMessage sends empty text until they are
    /// assigned.
    /// </summary>
    internal static string shareMsgAndroid = string.Empty ,
                          shareMsgiOS = string.Empty , FbAppiOSId = "fb://profile/000000000000000"
                          , FbAppAndroidId = "fb://page/000000000000000",
                          FacebookPageLink = "https://www.facebook.com/examplegamestudio/" ;

    /// <summary>
    /// Opened by CommonScript.HomeScreenMoreGamesPopUpDone, with one homepage per store platform.
    /// </summary>
    internal static string PlayStoreHomepage = "https://play.google.com/store/apps/developer?id=Example+Game+Studio&hl=en" , AppStoreHomepage = "itms-apps://itunes.apple.com/artist/id0000000000";

    internal static bool isLongPress = false;

    //compulsory popup

    internal static PlayerManagment.NativePopType NativeType = PlayerManagment.NativePopType.None; //enter here enum of  native show
    //Rating
    internal static string RatingTitle = "Rate " , RatingMessage = "Rate Game 5 star and write your review, that would help us a lot." , RatingRateNowButtonContent = "Rate Now!" , RatingLaterButtonContent = "Later";
    /// <summary>
    /// Seconds held as a string, like the other timing settings such as InterstitialInterval "45".
    /// Readers parse these values before comparing them.
    /// </summary>
    internal static string RateCompulsoryTimeSec = "86400";

    /// <summary>
    /// Title, message and button labels for the matching NativePopType popup, with one set for each
    /// popup kind.
    /// </summary>
    internal static string GoHomeTitle = "go Home?" , GoHomeMessage = "Are you sure to go Home? All changes will be lost.", GoHomeButtonContent = "Yes,Proceed", GoHomeNoButtonContent = "No";

    internal static string ResetPageTitle = "Reset?", ResetPageMessage = "Are you sure to reset? All changes will be lost.", ResetPageButtonContent = "Yes,Proceed", ResetPageNoButtonContent = "No";

    internal static bool isRemovePopUpShow = false;
    internal static string  HomeRemoveAdsTitle = "AdBlock Forerever" , HomeRemoveAdsMessage = "Do you want to proceed for active #AdBlock# forever?" , HomeRemoveAdsButtonContent = "Yes, I'm Interested", HomeRemoveAdsNoButtonContent = "Not Now";

    //MoreGames
    internal static string MoreGamesTitle = "More Games" , MoreGamesMessage = "Do you want more amazing games like this?", MoreGamesButtonContent = "Ok,Proceed", MoreGamesNoButtonContent = "No";

    //internet
    internal static string Internettitle = "Warning!" , InternetMessage = "Please check your internet connection.", InternetButtonContent = "OK";


    //version
    internal static string HardiOS = "0" , HardAndroid = "0";

    /// <summary>
    /// HardiOS or HardAndroid set to "1" makes VersionUpdater show the hard popup, and any other
    /// value gives the soft one. VersioniOS and VersionAndroid are parsed as floats and compared
    /// with Application.version. VersionUpdater resets an empty value to "1.0", and
    /// VersionHardPopUpDone saves it as the acknowledged version.
    /// </summary>
    internal static string VersioniOS = "1.0", VersionAndroid = "1.0";

    /// <summary>
    /// An empty HardiOSMsg or HardAnroidMsg makes VersionUpdater skip the check for that platform.
    /// </summary>
    internal static string HardUpdateTitle = "New Update Available", HardiOSMsg = "We've made changes to the game that will improve your experience!", HardAnroidMsg = "We've made changes to the game that will improve your experience!", HardUpdateForceButtonContent = "Go,Proceed", HardUpdateButtonContent = "Go,Proceed", HardUpdateNoButtonContent = "Skip";

	//impression
	internal static string OneImpTitle = "Impression", OneImpMessage = string.Empty, OneImpButtonContent = "Ok";

	internal static string SuccessImpTitle = "Impression", SuccessImpMessage = "your impression complete.you can visit appropriate ads and complete your task.", SuccessImpButtonContent = "Ok";

	internal static string FailedImpTitle = "Click Failed", FailedImpMessage = "You have to wait 10 sec for complete task.", FailedImpButtonContent = "Ok";

	internal static string CompleteImpTitle = "Click", CompleteImpMessage = "Task Successfully Complete.", CompleteImpButtonContent = "Ok";

	internal static string PermissionTitle = "Permission", PermissionMessage = "If you reject permission, you can not use this service\n\nPlease turn on permissions at[Setting] > [Permission]", PermissionButtonContent = "Setting";

	internal static string ClickFailedImpTitle = "Click Failed", ClickFailedImpMessage = string.Empty, ClickFailedImpButtonContent = "Ok";

	internal static string CrossPromoInfoTitle = "Information!", CrossPromoInfoMessage = "This is a co-adverise will connect you to game.", CrossPromoInfoButtonContent = "Ok";



    /// <summary>
    /// Each kind selects a native popup. Callers set NativeType before calling
    /// MobileNativeRequest.NativeRequest. None is NativeType's starting value and means nothing is
    /// pending.
    /// </summary>
    public enum NativePopType
    {
        CompulsoryRating,
        StoreRatingButton,
        RatingButton,
        GoHome,
        ResetPage,
		HomeRemoveAds,
        MoreGamesShow,
        Internet,
        VersionHard,
        VersionSoft,
		None,
		OneImp,
		CompleteImp,
		SuccessImp,
		FailedImp,
		Permission,
		ClickFailed,
		CrossPromoInfo
    }

    internal static bool isThisTimeSkipRating = false;

    /// <summary>
    /// Purchase kinds for IAPCurrentTypeOfPurchase, which starts at CoinBuy. CommonScript passes
    /// RemoveAds for the remove-ads popup.
    /// </summary>
    public enum TypeOfPurchase
    {
        CoinBuy,
        RemoveAds,
        UnlockAllObject
    }


}

/*
 * Loads the game's remote settings once per session and copies them into static fields on
 * PlayerManagment and MarketingScript. Start picks a permission path and calls ApiCall, which uses
 * dates stored in DatabaseScript to choose one of three paths: fetch the server JSON
 * (ApiCallSaveInDB), reuse the stored values (GetDatabaseValue), or fill gaps from an embedded
 * default JSON (SetDefaultValue). Each path ends by loading the settings into memory and
 * refreshing PhoenixAdsModel and PhoenixCrossPromoModel. ApiCall then records version and session
 * facts, starts banners, interstitials and cross-promo, and sets IsAPILoad so later calls do
 * nothing. DownLoadImage separately fetches cross-promo icons in coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zlib;
using UnityEngine;

public class APIScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check, so if several instances exist, the one that woke
    /// last is kept.
    /// </summary>
    public static APIScript Instance;
    /// <summary>
    /// Starts with an empty handler so that raising it at the end of GetDatabaseValue never hits a
    /// null delegate when nothing has subscribed. SetDefaultValue does not raise it.
    /// </summary>
    public static event Action<bool> DataUpdated = delegate(bool arg1) { };

    /// <summary>
    /// Embedded fallback with the same keyword/value shape as the server reply. SetDefaultValue
    /// uses it only when nothing is stored under KDefaultDB, and it saves it there on that first
    /// use.
    /// </summary>
    string newJson = @"
    {""status"":""true"",""message"":""Successfully Data Received."",
       ""data"":[
            {""keyword"":""KIsAdminAdsShow"",""value"":""true""},
            {""keyword"":""KAppStoreHomepage"",""value"":""itms-apps://itunes.apple.com/artist/id0000000000""},
            {""keyword"":""KPlayStoreHomepage"",""value"":""https://play.google.com/store/apps/developer?id=Sample+Studio&hl=en""},                                                              
           
            {""keyword"":""KFacebookPageLink"",""value"":""https://www.facebook.com/samplestudio/""},
            {""keyword"":""KIsOurStoreLoad"",""value"":""false""},
            {""keyword"":""KAPIOurStoreLink"",""value"":""""},
            {""keyword"":""KRateCompulsoryTimeSec"",""value"":""1296000""},
            {""keyword"":""KRemoveAdsPopupShowInSec"",""value"":""1296000""},
            {""keyword"":""KMinimumInterstitialShowInSec"",""value"":""60""},
            {""keyword"":""KAdblockTimeInSec"",""value"":""7200""},
            {""keyword"":""KInterstitialInterval"",""value"":""45""},
            {""keyword"":""KInterCloseSkipPopUp"",""value"":""2""},
            {""keyword"":""KshareMsgAndroid"",""value"":""I am playing this beautiful game and enjoying a lot. try it, you surely love this. #SampleStudio""},
            {""keyword"":""KshareMsgiOS"",""value"":""I am playing this beautiful game and enjoying a lot. try it, you surely love this. #SampleStudio""},
            {""keyword"":""KLocalNotiLeaveMsg"",""value"":""Princess : I'm waiting, Dress me well!!""},
            {""keyword"":""KPageInterstitialDelay"",""value"":""5""},
            {""keyword"":""KFbAppAndroidId"",""value"":""fb://page/0000000000000000""},
            {""keyword"":""KFbAppiOSId"",""value"":""fb://profile/0000000000000000""},
            {""keyword"":""KHardiOS"",""value"":""0""},
            {""keyword"":""KHardAndroid"",""value"":""0""},
            {""keyword"":""KVersioniOS"",""value"":""1.0""},
            {""keyword"":""KVersionAndroid"",""value"":""1.0""},
            {""keyword"":""KHardiOSMsg"",""value"":""""},
            {""keyword"":""KHardAnroidMsg"",""value"":""""},
            {""keyword"":""KIsBannerShow"",""value"":""true""},
            {""keyword"":""KInterSkipLoadSec"",""value"":""604800""},
            {""keyword"":""KIsFbPriority"",""value"":""false""},
            {""keyword"":""KIsFbTesting"",""value"":""false""},
            {""keyword"":""KAdsAlternative"",""value"":""false""},
            {""keyword"":""KFbbannerId"",""value"":""""}
           
                ]
    }";


    /// <summary>
    /// Shape of the marketing JSON, which is read from the KMarket database entry or from
    /// MarketingScript.MarketingDefaultString when that entry is empty.
    /// </summary>
    [Serializable]
    public struct RootMarketObject
    {
        public App[] Apps;
    }

    /// <summary>
    /// All fields are strings, including counts and seconds. An empty field means "use the built-in
    /// default" in the loading loops. Only the Type values "Click" and "Download" are acted on;
    /// entries with any other Type are skipped.
    /// </summary>
    [Serializable]
    public struct App
    {
        public string BundleId;
        public string Type;

        public string FolderName;
        public string API;
        public string InterCnt;
        public string ImprSec;
        public string SkuName;
        public string ComImpMsg;
        public string SucImpMsg;
        public string InterInterval;
    }

    /// <summary>
    /// Json Object Parsing
    /// </summary>
    [Serializable]
    public struct RootObjectAPIJsonResponse
    {
        /// <summary>
        /// Compared with true in ApiCallSaveInDB. Any other value sends loading to SetDefaultValue
        /// instead of storing the reply.
        /// </summary>
        public bool status;
        public string message;
        /// <summary>
        /// The settings come as a list of keyword/value pairs rather than named fields.
        /// ApiCallSaveInDB writes each pair straight to the database, and GetValue looks pairs up
        /// by keyword.
        /// </summary>
        public KeyValueDisc[] data;

        [Serializable]
        public struct KeyValueDisc
        {
            public string keyword;
            public string value;
        }

    }

    /// <summary>
    /// When offline it returns without touching items, so IsDownloaded keeps whatever value it had.
    /// The platform is passed in rather than read from Application.platform. Android icons are
    /// decoded as WebP; every other platform uses WWW's built-in image loader.
    /// </summary>
    public void DownLoadImage(PhoenixCrossPromoModel.CrossPromoGamesList items, string link, RuntimePlatform platform)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        if (platform == RuntimePlatform.Android)
        {
            // Only one coroutine is started per call, and the caller finds out it has finished by
            // polling items.IsDownloaded.
            StartCoroutine(StartWebPDownload(items, link));
        }
        else
        {
            StartCoroutine(StartNormalImageDownload(items, link));
        }
    }


    IEnumerator StartWebPDownload(PhoenixCrossPromoModel.CrossPromoGamesList items, string link)
    {
        // The yield waits until the whole download has finished, so lWebStream.bytes holds the
        // full body on the next line.
        WWW lWebStream = new WWW(link);
        yield return lWebStream;
        WebP.Error lError;
        // Decodes the WebP bytes into a new texture. lError reports whether decoding succeeded,
        // and the texture is used only in that case.
        Texture2D _textureDownloaded =  WebP.Texture2DExt.CreateTexture2DFromWebP(lWebStream.bytes, true, true, out lError);
        lWebStream.Dispose();
        // On a failed decode, Icon keeps its previous value. IsDownloaded is still set to true
        // below, so callers treat the attempt as finished either way.
        if (lError == WebP.Error.Success)
        {
            items.Icon = _textureDownloaded;
        }
        items.IsDownloaded = true;
    }

    IEnumerator StartNormalImageDownload(PhoenixCrossPromoModel.CrossPromoGamesList items, string link)
    {
        // Creates a 4x4 placeholder texture for LoadImageIntoTexture to overwrite with the
        // downloaded image. The using block disposes the WWW once the image has been copied into
        // the texture.
        items.Icon = new Texture2D(4, 4, TextureFormat.DXT1, false);
        // Set Icon Downlaod
        using (WWW www = new WWW(link))
        {
            yield return www;
            www.LoadImageIntoTexture(items.Icon);
        }
        // No error check is made on the download, so IsDownloaded becomes true even when the
        // request failed.
        items.IsDownloaded = true;
    }
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// For a marketing user, settings load at once only if external storage write permission is
    /// already granted. Otherwise the method only requests permission and loading waits for
    /// PermissionDone. A non-marketing user gets a location permission request but does not wait
    /// for the answer, since ApiCall runs straight away.
    /// </summary>
    void Start()
    {
        // Runs before the package check on the next line.
        MarketingScript.GetMarketBundleId();

        if (MarketingScript.checkPackageAppIsPresent())
        {
            // if Marketing User
            // Perform Api
            if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
            {
                ApiCall();
            }
            else
            {
                // No ApiCall on this branch. Loading continues only when PermissionDone is
                // invoked.
                PhoenixAndroidPermission.Instance.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
            }
        }
        else
        {
            PhoenixAndroidPermission.Instance.RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
            // if not a Marketing user 
            ApiCall();
        }
    }
    /// <summary>
    /// THis temp Fix
    /// </summary>
    /// <returns>The permission done.</returns>
    IEnumerator SC_PermissionDone()
    {
        // Wait to show Permission appear
        yield return new WaitForSeconds(1f);
        // Runs one second after PermissionDone, giving the permission dialog time to appear before
        // loading starts.
        ApiCall();
    }

    public void PermissionDone()
    {
        // Public hook that resumes loading after a permission request. Because ApiCall checks
        // IsAPILoad, calling this again after a completed load does nothing.
        StartCoroutine(SC_PermissionDone());
    }

    /// <summary>
    /// Runs its whole body at most once while PlayerManagment.IsAPILoad stays false, and sets the
    /// flag near the end. The install-date check separates a first launch from later ones. The
    /// KAPICallToday date string limits server fetches to one per calendar day for non-marketing
    /// users. Marketing users always go through MarketUserApiConfig, which applies its own
    /// five-minute throttle.
    /// </summary>
    private void ApiCall()
    {
        if (!PlayerManagment.IsAPILoad)
        {
            // Check App Installed Date
            string _appfirstDate = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate);
            // Market Api Call Last Time 
            if (_appfirstDate == string.Empty)
            {
                // First launch, detected by an empty install date. Offline, the embedded or stored
                // defaults are used; online, the server is queried. After either, KMApiLastTime,
                // KAPICallToday, install date and install ticks are stamped. This starts the
                // five-minute throttle and makes later launches on the same day skip the fetch.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    // Call Default API
                    SetDefaultValue();
                    // Call Default API and Save in DB as well
                   
                }
                else
                {
                    // If the fetch or parse fails, ApiCallSaveInDB drops to SetDefaultValue, so a
                    // first launch always leaves settings in memory.
                    ApiCallSaveInDB();
                }

                // Set TimeSpan
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, DateTime.Now.Ticks.ToString());

                // Set Complete Impression Today // It will Call API Daily
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, DateTime.Now.ToString("dd-MM-yyyy"));


                // set app firt date
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate,DateTime.Now.ToString("dd-MM-yyyy"));
                // set app Install time
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.Ticks.ToString());

                // Create Date with new New .impression and manage date manage
                MarketingScript.NewDate();
            }
            else
            {
                // Check Wheter Market API Bundle is there or not
                // Only use to Show Markeing ADD _showMarketingAdd
                if (MarketingScript.checkClickPackageAppIsPresent())
                {
                    // if Marketing User
                    string marketApiCallToday = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday);
                    // Same-day detection compares formatted strings. A stored "05-03-2024" against
                    // today "05-03-2024" matches; at midnight the formatted date changes and the
                    // else branch runs.
                    if (marketApiCallToday == DateTime.Now.ToString("dd-MM-yyyy"))
                    {
                        // Api Call Done Today
                        MarketUserApiConfig();
                        // Dont call Api , From 5 times Impression Popup. From Setting Button only you
                        MarketingScript.GetImpressionCount();
                    }
                    else
                    {
                        // Impression Count
                        if (Application.internetReachability == NetworkReachability.NotReachable)
                        {
                            // Offline and on a new day, this still goes through
                            // MarketUserApiConfig, whose own timer decides between fetching and
                            // reading the database. KAPICallToday is left unchanged, so the next
                            // online launch today takes the online branch.
                            MarketUserApiConfig();
                        }
                        else
                        {
                            // Make API call
                            MarketUserApiConfig();
                            // Set Complete Impression Today
                            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, DateTime.Now.ToString("dd-MM-yyyy"));
                            // Marks today as done only on the online path, so
                            // MarketingScript.NewDate runs at most once per day on this branch.
                            MarketingScript.NewDate();
                        }
                    }
                   
                }
                else
                {
                    // if not a Marketing user
                    string marketApiCallToday = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday);
                    // Non-marketing users fetch at most once per calendar day. Later launches on
                    // the same day read the stored values.
                    if (marketApiCallToday == DateTime.Now.ToString("dd-MM-yyyy"))
                    {
                        // Api Already Call Today
                        // Take Value from Database
                        GetDatabaseValue();
                        MarketingScript.GetImpressionCount();
                    }
                    else
                    {
                        // Offline on a new day, the last stored values are used and KAPICallToday
                        // is not updated, so a later online launch the same day still fetches.
                        if (Application.internetReachability == NetworkReachability.NotReachable)
                        {
                            GetDatabaseValue();
                        }
                        else
                        {
                            ApiCallSaveInDB();

                            // Set Complete Impression Today
                            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, DateTime.Now.ToString("dd-MM-yyyy"));

                            // Create Date with new New .impression and manage date manage
                            MarketingScript.NewDate();
                        }
                    }
                }
            }

            string isAdsShow = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow);
            // An empty stored value counts as true. Convert.ToBoolean accepts only "true" or
            // "false" text, in any letter case, and throws on anything else.
            PlayerManagment.IsAdsShow = isAdsShow == string.Empty ? true : Convert.ToBoolean(isAdsShow);

            // When ads are off, admin ads are forced off whatever KIsAdminAdsShow says. This
            // overrides the value the loading paths above just set.
            if (!PlayerManagment.IsAdsShow)
            {
                PlayerManagment.IsAdminAdsShow = false;
            }
            else
            {
                string adminAds = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdminAdsShow);
                PlayerManagment.IsAdminAdsShow = adminAds == string.Empty ? true : Convert.ToBoolean(adminAds);
            }

            // Kept as a tick count in a string, the same encoding used for the other stored times
            // in this class.
            PlayerManagment.GameStartTime = DateTime.Now.Ticks.ToString();

            // Add Version Checker
            string currentVersion = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion);
            // The first session with no stored version only records the current one. No update
            // time is written.
            if (currentVersion == string.Empty)
            {
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion, Application.version);
            }
            else
            {
                // Example: stored "1.0" and Application.version "1.1" writes the current ticks to
                // KAppUpdatedTime. The stored version then becomes "1.1", so the next session sees
                // no change.
                if (currentVersion != Application.version)
                {
                    //When Version updated
                    DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppUpdatedTime, DateTime.Now.Ticks.ToString());
                }
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion, Application.version);
            }

            // Keeps the screen on for the session.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Runs after the settings are loaded, so LocalNotiLeaveMsg and the other values read
            // above are already in PlayerManagment when notifications are scheduled.
            PhoenixNotification.Instance.SetWeeklyNotification(true);

            // Check Version Available
            VersionUpdater.Instance.CheckUpdateAvailable();
            
            // Ads and cross-promo start only after this point, once every loading path above has
            // filled the in-memory settings.
            HudScript.Instance.HudDeactivated();

            // Set before the ad calls below. If any of them throws, later ApiCall calls still do
            // nothing.
            PlayerManagment.IsAPILoad = true;
            AlneZo.PhoenixAds.Instance.ShowBanner();
            AlneZo.PhoenixAds.Instance.AlternativeInterstitialAds();
            PhoenixCrossPromo.Instance.ShowCrossPromoUI();

            // Clears a raw, non-enum database key at the end of every completed load.
            DatabaseScript.SetDataWithoutKey("LocalPlayer1", string.Empty);
        }
    }


    /// <summary>
    /// Throttles server fetches for marketing users to one per 300 seconds, based on the tick count
    /// in KMApiLastTime. A missing timestamp forces a fetch. Example: a fetch 10 minutes ago gives
    /// 600 s, which is at least 300, so it fetches again and restamps. A fetch 2 minutes ago gives
    /// 120 s, so stored values are read instead.
    /// </summary>
    public void MarketUserApiConfig()
    {
        // Check API call Last Time
        string marketApiCallLastTime = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime);
        if (marketApiCallLastTime == string.Empty)
        {
            ApiCallSaveInDB();
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, DateTime.Now.Ticks.ToString());
        }
        else
        {
            // The stored text must be a valid Int64 tick count. Convert.ToInt64 throws on anything
            // else, and this method has no try around it.
            DateTime previous = new DateTime(Convert.ToInt64(marketApiCallLastTime));
            if (DateTime.Now.Subtract(previous).TotalSeconds >= 300)
            {
                // API Call
                ApiCallSaveInDB();
                // Set Date now
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, DateTime.Now.Ticks.ToString());
            }
            else
            {
                // Take from database to variable
                GetDatabaseValue();
            }
        }
    }

    /// <summary>
    /// Reads every setting from the database into static fields, filling empty entries with
    /// hard-coded defaults. Empty booleans count as true here, while SetDefaultValue treats them as
    /// false. It then applies the marketing JSON, refreshes both models and raises DataUpdated.
    /// Called directly, a bad boolean or missing Apps array throws. Called from ApiCallSaveInDB,
    /// such errors send loading to SetDefaultValue instead.
    /// </summary>
    private void GetDatabaseValue()
    {
        string adminAds = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdminAdsShow);
        PlayerManagment.IsAdminAdsShow = adminAds == string.Empty ? true : Convert.ToBoolean(adminAds);

        PlayerManagment.AppStoreHomepage = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppStoreHomepage);
        PlayerManagment.PlayStoreHomepage = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KPlayStoreHomepage);
        PlayerManagment.FacebookPageLink = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KFacebookPageLink);

        PlayerManagment.FbAppAndroidId = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KFbAppAndroidId);
        PlayerManagment.FbAppiOSId = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KFbAppiOSId);

        string ourstore = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsOurStoreLoad);
        PlayerManagment.IsOurStoreLoad = ourstore == string.Empty ? true : Convert.ToBoolean(ourstore);
        PlayerManagment.APIOurStoreLink = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAPIOurStoreLink);

        // Numeric settings stay as strings. Only an empty value is replaced by a default;
        // malformed numbers pass through unchanged.
        PlayerManagment.RateCompulsoryTimeSec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateCompulsoryTimeSec);
        if (PlayerManagment.RateCompulsoryTimeSec == string.Empty)
        {
            PlayerManagment.RateCompulsoryTimeSec = "1296000";
        }
        PlayerManagment.RemoveAdsPopupShowInSec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRemoveAdsPopupShowInSec);
        if (PlayerManagment.RemoveAdsPopupShowInSec == string.Empty)
        {
            PlayerManagment.RemoveAdsPopupShowInSec = "1296000";
        }

        PlayerManagment.MinimumInterstitialShowInSec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KMinimumInterstitialShowInSec);
        if (PlayerManagment.MinimumInterstitialShowInSec == string.Empty)
        {
            PlayerManagment.MinimumInterstitialShowInSec = "60";
        }
        PlayerManagment.AdblockTimeInSec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAdblockTimeInSec);
        if (PlayerManagment.AdblockTimeInSec == string.Empty)
        {
            PlayerManagment.AdblockTimeInSec = "7200";
        }

        // These string settings have no default, so an empty database entry leaves them empty.
        PlayerManagment.shareMsgAndroid = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KshareMsgAndroid);
        PlayerManagment.shareMsgiOS = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KshareMsgiOS);
        PlayerManagment.LocalNotiLeaveMsg = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiLeaveMsg);
        // No default is applied here. An empty value is filled with "40" after the marketing loop,
        // so an override from a Click entry is applied first.
        PlayerManagment.InterstitialInterval = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KInterstitialInterval);
        PlayerManagment.InterCloseSkipPopUp = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KInterCloseSkipPopUp);
        if (PlayerManagment.InterCloseSkipPopUp == string.Empty)
        {
            PlayerManagment.InterCloseSkipPopUp = "2";
        }
        PlayerManagment.PageInterstitialDelay = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KPageInterstitialDelay);
        if (PlayerManagment.PageInterstitialDelay == string.Empty)
        {
            PlayerManagment.PageInterstitialDelay = "4";
        }

        // Read as-is with no default. An empty entry leaves these empty.
        PlayerManagment.HardiOS = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardiOS);
        PlayerManagment.HardAndroid = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardAndroid);

        PlayerManagment.VersioniOS = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KVersioniOS);
        if (PlayerManagment.VersioniOS == string.Empty)
        {
            PlayerManagment.VersioniOS = "1.0";
        }
        PlayerManagment.VersionAndroid = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KVersionAndroid);
        if (PlayerManagment.VersionAndroid == string.Empty)
        {
            PlayerManagment.VersionAndroid = "1.0";
        }

        PlayerManagment.HardiOSMsg = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardiOSMsg);
        PlayerManagment.HardAnroidMsg = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardAnroidMsg);

        string banneradd = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsBannerShow);
        PlayerManagment.IsBannerShow = banneradd == string.Empty ? true : Convert.ToBoolean(banneradd);

        //Market
        string js = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KMarket);
        // With no stored marketing JSON, MarketingScript's built-in string is parsed instead. That
        // string must contain an Apps array, or the loop below throws.
        if (js == string.Empty)
        {
            js = MarketingScript.MarketingDefaultString;
        }
        RootMarketObject rt = JsonUtility.FromJson<RootMarketObject>(js);

        // Fields are overwritten on each matching entry, so with several "Click" entries the last
        // one wins. Example: Apps = [Click A, Click B] leaves MarketAPI and MarketAppBundleID from
        // B. A "Download" entry only sets the two download fields.
        for (int i = 0; i < rt.Apps.Length; i++)
        {
            if (rt.Apps[i].Type == "Click")
            {
                // Show Market Add
                // Market defult
                MarketingScript.MarketInterCount = rt.Apps[i].InterCnt;
                if (MarketingScript.MarketInterCount == string.Empty)
                {
                    MarketingScript.MarketInterCount = "5";
                }
                MarketingScript.MarketAPI = rt.Apps[i].API;
                MarketingScript.MarketAppBundleID = rt.Apps[i].BundleId;
                MarketingScript.ImpressionTime = rt.Apps[i].ImprSec;
                if (MarketingScript.ImpressionTime == string.Empty)
                {
                    MarketingScript.ImpressionTime = "10";
                }

                MarketingScript.MarketSkuName = rt.Apps[i].SkuName;

                PlayerManagment.CompleteImpMessage = rt.Apps[i].ComImpMsg;
                if (PlayerManagment.CompleteImpMessage == string.Empty)
                {
                    PlayerManagment.CompleteImpMessage = "Task Successfully Complete.";
                }

                PlayerManagment.SuccessImpMessage = rt.Apps[i].SucImpMsg;
                if (PlayerManagment.SuccessImpMessage == string.Empty)
                {
                    PlayerManagment.SuccessImpMessage = "your impression complete.you can visit appropriate ads and complete your task.";
                }

                MarketingScript.MarketPath = rt.Apps[i].FolderName;
                if (MarketingScript.MarketPath == string.Empty)
                {
                    MarketingScript.MarketPath = "wafflesoftware";
                }

                // Only on a device that is a marketing user and has the click package installed.
                // The Click entry's InterInterval replaces the interstitial interval and is saved
                // to the database, and the minimum gap is set to "0".
                if (PhoenixAndroidPermission.Instance.CheckOurMarketingUser() && !Application.isEditor && MarketingScript.checkClickPackageAppIsPresent())
                {
                    PlayerManagment.InterstitialInterval = rt.Apps[i].InterInterval;
                    PlayerManagment.MinimumInterstitialShowInSec = "0";
                    DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterstitialInterval, PlayerManagment.InterstitialInterval);
                }
            }
            if (rt.Apps[i].Type == "Download")
            {
                MarketingScript.MarketDownloadAppBundleID = rt.Apps[i].BundleId;
                MarketingScript.MarketDownloadPath = rt.Apps[i].FolderName;
            }
        }
        // Runs after the loop so that an empty InterInterval from a Click override also ends up as
        // "40" in memory. The empty value has already been saved to the database at that point.
        if (PlayerManagment.InterstitialInterval == string.Empty)
        {
            PlayerManagment.InterstitialInterval = "40";
        }

        PhoenixAdsModel.SetData();
        PhoenixCrossPromoModel.SetData();
        // Raised last, after every static setting and both models have been refreshed. Only this
        // loading path raises it.
        DataUpdated(true);
        // Market End
    }
    /// <summary>
    /// When Internet is Available and API Response has value then Save it in Static Variable as well as in Database
    /// </summary>
    private void ApiCallSaveInDB()
    {
        // The reply is used as a string right away. Parsing, storing and reading back all happen
        // inside the try below, so a parse failure, or a stored value that Convert.ToBoolean
        // rejects, ends in SetDefaultValue.
        string result = HttpScript.Instance.Get(PlayerManagment.OurAPIGetLink);
        try
        {
            RootObjectAPIJsonResponse res = JsonUtility.FromJson<RootObjectAPIJsonResponse>(result);
            // When status is false nothing from the reply is stored. SetDefaultValue fills any
            // empty entries, and GetDatabaseValue still runs afterwards on whatever the database
            // then holds.
            if (res.status == true)
            {
                foreach (RootObjectAPIJsonResponse.KeyValueDisc response in res.data)
                {
                    // Each pair is stored under the server's own keyword string rather than a
                    // DatabaseKey value. Keywords not in the embedded list are stored too.
                    DatabaseScript.SetDataWithoutKey(response.keyword, response.value);
                }
                // Set Data
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KDefaultDB, result);
            }
            else
            {
                // Set Default 
                SetDefaultValue();
            }
            // Get DAta from Database 
            GetDatabaseValue();
        }
        catch (Exception)
        {
            //  for Default value Need to Take care
            SetDefaultValue();
        }
    }
    /// <summary>
    /// When Internt is not available or Json having Some trouble then
    /// Bring Default Value and Save it in static variable and Datablase as well
    /// </summary>
    private void SetDefaultValue()
    {
        // Defulat API Call
        string json = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KDefaultDB);
        // First Time No Database Data need to consider
        if (json == string.Empty)
        {
            // First use with nothing stored: the embedded JSON is both used and saved as
            // KDefaultDB, so later fallbacks find it there.
            json = newJson;
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KDefaultDB, json);
        }

        // Parsed without a try. A malformed stored KDefaultDB throws here, including when this is
        // called from ApiCallSaveInDB's catch block.
        RootObjectAPIJsonResponse res = JsonUtility.FromJson<RootObjectAPIJsonResponse>(json);

        // The pattern for every setting below: a non-empty database value always wins. Only an
        // empty one is filled from the default JSON and written back. Example: with
        // KIsAdminAdsShow stored as "false", the default "true" is ignored.
        string adminAds = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdminAdsShow);
        if (adminAds == string.Empty)
        {
            adminAds = GetValue("KIsAdminAdsShow", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsAdminAdsShow, adminAds);
        }
        // Unlike GetDatabaseValue, an empty value here means false. An empty value can occur when
        // the default JSON lacks the keyword, because GetValue then returns "".
        PlayerManagment.IsAdminAdsShow = adminAds == string.Empty ? false : Convert.ToBoolean(adminAds);

        string appstorehomepage = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppStoreHomepage);
        if (appstorehomepage == string.Empty)
        {
            appstorehomepage = GetValue("KAppStoreHomepage", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppStoreHomepage, appstorehomepage);
        }
        PlayerManagment.AppStoreHomepage = appstorehomepage;

        string playstorehomepage = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KPlayStoreHomepage);
        if (playstorehomepage == string.Empty)
        {
            playstorehomepage = GetValue("KPlayStoreHomepage", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KPlayStoreHomepage, playstorehomepage);
        }
        PlayerManagment.PlayStoreHomepage = playstorehomepage;

        string facebookpagelink = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KFacebookPageLink);
        if (facebookpagelink == string.Empty)
        {
            facebookpagelink = GetValue("KFacebookPageLink", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KFacebookPageLink, facebookpagelink);
        }
        PlayerManagment.FacebookPageLink = facebookpagelink;

        string fbappiosid = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KFbAppiOSId);
        if (fbappiosid == string.Empty)
        {
            fbappiosid = GetValue("KFbAppiOSId", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KFbAppiOSId, fbappiosid);
        }
        PlayerManagment.FbAppiOSId = fbappiosid;

        string fbappandroidId = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KFbAppAndroidId);
        if (fbappandroidId == string.Empty)
        {
            fbappandroidId = GetValue("KFbAppAndroidId", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KFbAppAndroidId, fbappandroidId);
        }
        PlayerManagment.FbAppAndroidId = fbappandroidId;

        string isOurStoreLoad = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsOurStoreLoad);
        if (isOurStoreLoad == string.Empty)
        {
            isOurStoreLoad = GetValue("KIsOurStoreLoad", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsOurStoreLoad, isOurStoreLoad);
        }
        // Same rule as above: missing from both the database and the default JSON gives false.
        PlayerManagment.IsOurStoreLoad = isOurStoreLoad == string.Empty ? false : Convert.ToBoolean(isOurStoreLoad);

        string ourStoreLink = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAPIOurStoreLink);
        if (ourStoreLink == string.Empty)
        {
            ourStoreLink = GetValue("KAPIOurStoreLink", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPIOurStoreLink, ourStoreLink);
        }
        PlayerManagment.APIOurStoreLink = ourStoreLink;

        string RateCompulsoryTimeSec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateCompulsoryTimeSec);
        if (RateCompulsoryTimeSec == string.Empty)
        {
            RateCompulsoryTimeSec = GetValue("KRateCompulsoryTimeSec", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KRateCompulsoryTimeSec, RateCompulsoryTimeSec);
        }
        PlayerManagment.RateCompulsoryTimeSec = RateCompulsoryTimeSec;

        string minimumInterstitialShowInSec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KMinimumInterstitialShowInSec);
        if (minimumInterstitialShowInSec == string.Empty)
        {
            minimumInterstitialShowInSec = GetValue("KMinimumInterstitialShowInSec", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMinimumInterstitialShowInSec, minimumInterstitialShowInSec);
        }
        PlayerManagment.MinimumInterstitialShowInSec = minimumInterstitialShowInSec;


        // The variable first holds the remove-ads popup time, then is reused at 640 for the
        // ad-block time. Each value is read and stored under its own key.
        string addblocktimeInsec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRemoveAdsPopupShowInSec);
        if (addblocktimeInsec == string.Empty)
        {
            addblocktimeInsec = GetValue("KRemoveAdsPopupShowInSec", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KRemoveAdsPopupShowInSec, addblocktimeInsec);
        }
        PlayerManagment.RemoveAdsPopupShowInSec = addblocktimeInsec;

        addblocktimeInsec = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAdblockTimeInSec);
        if (addblocktimeInsec == string.Empty)
        {
            addblocktimeInsec = GetValue("KAdblockTimeInSec", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAdblockTimeInSec, addblocktimeInsec);
        }
        PlayerManagment.AdblockTimeInSec = addblocktimeInsec;

        string sharemsgandroid = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KshareMsgAndroid);
        if (sharemsgandroid == string.Empty)
        {
            sharemsgandroid = GetValue("KshareMsgAndroid", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KshareMsgAndroid, sharemsgandroid);
        }
        PlayerManagment.shareMsgAndroid = sharemsgandroid;

        string sharemsgios = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KshareMsgiOS);
        if (sharemsgios == string.Empty)
        {
            sharemsgios = GetValue("KshareMsgiOS", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KshareMsgiOS, sharemsgios);
        }
        PlayerManagment.shareMsgiOS = sharemsgios;

        string localnotileavemsg = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiLeaveMsg);
        if (localnotileavemsg == string.Empty)
        {
            localnotileavemsg = GetValue("KLocalNotiLeaveMsg", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiLeaveMsg, localnotileavemsg);
        }
        PlayerManagment.LocalNotiLeaveMsg = localnotileavemsg;

        // This path applies no "40" fallback. If the database and default JSON are both empty, the
        // interval stays empty unless the marketing loop below sets it.
        string intersitialinterval = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KInterstitialInterval);
        if (intersitialinterval == string.Empty)
        {
            intersitialinterval = GetValue("KInterstitialInterval", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterstitialInterval, intersitialinterval);
        }
        PlayerManagment.InterstitialInterval = intersitialinterval;

        string InterCloseSkipPopUp = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KInterCloseSkipPopUp);
        if (InterCloseSkipPopUp == string.Empty)
        {
            InterCloseSkipPopUp = GetValue("KInterCloseSkipPopUp", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterCloseSkipPopUp, InterCloseSkipPopUp);
        }
        PlayerManagment.InterCloseSkipPopUp = InterCloseSkipPopUp;

        string PageInterstitialDelay = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KPageInterstitialDelay);
        if (PageInterstitialDelay == string.Empty)
        {
            PageInterstitialDelay = GetValue("KPageInterstitialDelay", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KPageInterstitialDelay, PageInterstitialDelay);
        }
        PlayerManagment.PageInterstitialDelay = PageInterstitialDelay;

        string hardandroid = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardAndroid);
        if (hardandroid == string.Empty)
        {
            hardandroid = GetValue("KHardAndroid", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KHardAndroid, hardandroid);
        }
        PlayerManagment.HardAndroid = hardandroid;

        string hardios = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardiOS);
        if (hardios == string.Empty)
        {
            hardios = GetValue("KHardiOS", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KHardiOS, hardios);
        }
        PlayerManagment.HardiOS = hardios;

        string versionios = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KVersioniOS);
        if (versionios == string.Empty)
        {
            versionios = GetValue("KVersioniOS", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KVersioniOS, versionios);
        }
        PlayerManagment.VersioniOS = versionios;

        string versionandroid = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KVersionAndroid);
        if (versionandroid == string.Empty)
        {
            versionandroid = GetValue("KVersionAndroid", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KVersionAndroid, versionandroid);
        }
        PlayerManagment.VersionAndroid = versionandroid;

        string hardiosmsg = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardiOSMsg);
        if (hardiosmsg == string.Empty)
        {
            hardiosmsg = GetValue("KHardiOSMsg", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KHardiOSMsg, hardiosmsg);
        }
        PlayerManagment.HardiOSMsg = hardiosmsg;

        string hardandroidmsg = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardAnroidMsg);
        if (hardandroidmsg == string.Empty)
        {
            hardandroidmsg = GetValue("KHardAnroidMsg", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KHardAnroidMsg, hardandroidmsg);
        }
        PlayerManagment.HardAnroidMsg = hardandroidmsg;

        string isbanneradds = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsBannerShow);
        if (isbanneradds == string.Empty)
        {
            isbanneradds = GetValue("KIsBannerShow", res.data);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsBannerShow, isbanneradds);
        }
        // Empty gives false here, while GetDatabaseValue treats an empty banner flag as true.
        PlayerManagment.IsBannerShow = isbanneradds == string.Empty ? false : Convert.ToBoolean(isbanneradds);

        // Market
        string js = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KMarket);
        if (js == string.Empty)
        {
            js = MarketingScript.MarketingDefaultString;
        }
        // Same marketing handling as in GetDatabaseValue, including last-Click-wins and the
        // marketing-user override. This copy has no "40" interval fallback and does not raise
        // DataUpdated.
        RootMarketObject rt = JsonUtility.FromJson<RootMarketObject>(js);

        for (int i = 0; i < rt.Apps.Length; i++)
        {
            if (rt.Apps[i].Type == "Click")
            {
                // Show Market Add
                // Market defult
                MarketingScript.MarketInterCount = rt.Apps[i].InterCnt;
                if (MarketingScript.MarketInterCount == string.Empty)
                {
                    MarketingScript.MarketInterCount = "5";
                }
                MarketingScript.MarketAPI = rt.Apps[i].API;
                MarketingScript.MarketAppBundleID = rt.Apps[i].BundleId;
                MarketingScript.ImpressionTime = rt.Apps[i].ImprSec;
                if (MarketingScript.ImpressionTime == string.Empty)
                {
                    MarketingScript.ImpressionTime = "10";
                }
                MarketingScript.MarketSkuName = rt.Apps[i].SkuName;

                PlayerManagment.CompleteImpMessage = rt.Apps[i].ComImpMsg;
                if (PlayerManagment.CompleteImpMessage == string.Empty)
                {
                    PlayerManagment.CompleteImpMessage = "Task Successfully Complete.";
                }

                PlayerManagment.SuccessImpMessage = rt.Apps[i].SucImpMsg;
                if (PlayerManagment.SuccessImpMessage == string.Empty)
                {
                    PlayerManagment.SuccessImpMessage = "your impression complete.you can visit appropriate ads and complete your task.";
                }

                MarketingScript.MarketPath = rt.Apps[i].FolderName;
                if (MarketingScript.MarketPath == string.Empty)
                {
                    MarketingScript.MarketPath = "wafflesoftware";
                }

                if (PhoenixAndroidPermission.Instance.CheckOurMarketingUser() && !Application.isEditor && MarketingScript.checkClickPackageAppIsPresent())
                {
                    PlayerManagment.InterstitialInterval = rt.Apps[i].InterInterval;
                    PlayerManagment.MinimumInterstitialShowInSec = "0";
                    DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterstitialInterval, PlayerManagment.InterstitialInterval);
                }
            }
            if (rt.Apps[i].Type == "Download")
            {
                MarketingScript.MarketDownloadAppBundleID = rt.Apps[i].BundleId;
                MarketingScript.MarketDownloadPath = rt.Apps[i].FolderName;
            }
        }
        // Both models are refreshed from the values just set, as at the end of GetDatabaseValue.
        PhoenixAdsModel.SetData();
        PhoenixCrossPromoModel.SetData();
        // Market End
    }

    /// <summary>
    /// return data by String array
    /// </summary>
    /// <returns>The value.</returns>
    /// <param name="key">Key.</param>
    /// <param name="data">Data.</param>
    private string GetValue(string key, RootObjectAPIJsonResponse.KeyValueDisc[] data)
    {
        // An empty result means the keyword was not found. Callers treat that like a missing
        // database value.
        string returnData = string.Empty;
        // data must not be null, because Enumerable.Where throws on a null source. A missing Apps
        // or data array surfaces as an exception here or in the caller.
        List<RootObjectAPIJsonResponse.KeyValueDisc> entries = data.Where(a => a.keyword == key).ToList();
        if (entries.Count > 0)
        {
            // With duplicate keywords, the first occurrence in the array is returned. Example:
            // [{k:"2"},{k:"5"}] yields "2".
            returnData = entries.First().value.ToString();
        }
        return returnData;
    }
}

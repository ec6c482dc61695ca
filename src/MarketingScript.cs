using System;
using UnityEngine;

/// <summary>
/// The marketing config and the checks the rest of the game makes on it: which "Click" and
/// "Download" apps it names, whether they are installed, and the day and count keys.
/// The impression tasks themselves (paying users to view and click ads, checked and reported to
/// a marketing server) are not part of this game: ad networks forbid incentivised views and
/// clicks. So TodayTaskAvailable stays false, and the members only the tasks use do no task work.
/// </summary>
public class MarketingScript : MonoBehaviour
{
    public static MarketingScript Instance;

    /// <summary>
    /// The config used while nothing is stored under KMarket: no marketing apps.
    /// </summary>
    internal static string MarketingDefaultString = "{\"Apps\":[]}";

    internal const string KInterstitialCount = "KInterstitialCount";
    internal const string KMTodayAPI = "KMTodayAPI";

    internal static string MarketAppBundleID = string.Empty, MarketDownloadAppBundleID = string.Empty, MarketDownloadPath = string.Empty,
        MarketAPI = string.Empty, MarketInterCount = "5", ImpressionTime = "10", MarketSkuName = string.Empty, MarketPath = string.Empty;

    internal static bool TodayTaskAvailable = false, IsImpression = false, IsTaskErrorCorrection = false;
    internal static string ImpressionUTC = string.Empty, AppLandingImpressionUTC = string.Empty;

    void Awake()
    {
        if (!PlayerManagment.IsOneTimeMarketingLoad)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            PlayerManagment.IsOneTimeMarketingLoad = true;
        }
    }

    /// <summary>
    /// Reads the bundle ids of the "Click" and "Download" apps from the stored config.
    /// </summary>
    public static void GetMarketBundleId()
    {
        string js = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KMarket);
        if (js == string.Empty)
        {
            js = MarketingDefaultString;
        }
        APIScript.RootMarketObject rt = JsonUtility.FromJson<APIScript.RootMarketObject>(js);
        for (int i = 0; i < rt.Apps.Length; i++)
        {
            if (rt.Apps[i].Type == "Click")
            {
                MarketAppBundleID = rt.Apps[i].BundleId;
            }
            if (rt.Apps[i].Type == "Download")
            {
                MarketDownloadAppBundleID = rt.Apps[i].BundleId;
            }
        }
    }

    /// <summary>
    /// Whether the "Download" app is installed.
    /// </summary>
    public static bool checkPackageAppIsPresent()
    {
        return IsInstalled(MarketDownloadAppBundleID);
    }

    /// <summary>
    /// Whether the "Click" app is installed.
    /// </summary>
    public static bool checkClickPackageAppIsPresent()
    {
        return IsInstalled(MarketAppBundleID);
    }

    static bool IsInstalled(string package)
    {
        if (Application.platform != RuntimePlatform.Android || package == string.Empty)
        {
            return false;
        }
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int num = appList.Call<int>("size");
        for (int i = 0; i < num; i++)
        {
            if (appList.Call<AndroidJavaObject>("get", i).Get<string>("packageName") == package)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts a new day: today's date and a count of zero.
    /// </summary>
    public static void NewDate()
    {
        DatabaseScript.SetDataWithoutKey(KMTodayAPI, DateTime.Now.ToString("dd-MM-yyyy"));
        DatabaseScript.SetDataWithoutKey(KInterstitialCount, "0");
    }

    /// <summary>
    /// Today's count; a stored day other than today starts a new day first.
    /// </summary>
    public static int GetImpressionCount()
    {
        if (DatabaseScript.GetDataWithoutKey(KMTodayAPI) != DateTime.Now.ToString("dd-MM-yyyy"))
        {
            NewDate();
        }
        return AlneZo.DefaultValues.Int(DatabaseScript.GetDataWithoutKey(KInterstitialCount));
    }

    /// <summary>
    /// Clears the task state and keeps the interstitial interval as it is.
    /// </summary>
    public static string SetMarketDefaultValue()
    {
        IsImpression = false;
        IsTaskErrorCorrection = false;
        ImpressionUTC = string.Empty;
        AppLandingImpressionUTC = string.Empty;
        return PlayerManagment.InterstitialInterval;
    }

    /// <summary>
    /// No task work: see the class comment.
    /// </summary>
    public static void ImpressionShow()
    {
    }

    /// <summary>
    /// No task work: see the class comment.
    /// </summary>
    public static void CheckImpressionCompleted()
    {
    }
}

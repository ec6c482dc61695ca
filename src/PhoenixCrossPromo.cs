/*
 * Shows a cross-promotion banner for another game, picked at random from a JSON list stored in
 * DatabaseScript. ShowCrossPromoUI resets the banner to hidden and checks network reachability and
 * the "KIsCrossPromo" flag. It then fills the shared static PhoenixCrossPromoModel.crossList from
 * the "KCrossPromo" JSON for the current platform and starts WaitForAllDownloadComplete. That
 * coroutine picks an entry, has APIScript fetch its icon if needed, waits until the entry is
 * marked downloaded, and reveals the banner. PromoClick then uses the chosen game's identifier.
 * PhoenixCrossPromoModel.SetData loads a per-platform config, falling back to a built-in JSON
 * default, into static fields such as isLabel that the banner reads.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zlib;
using AlneZo;
using UnityEngine;
using UnityEngine.UI;
using WebP;

public class PhoenixCrossPromo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one banner exists, the last one to wake replaces the others here.
    /// </summary>
    public static PhoenixCrossPromo Instance;
    public RawImage rawImage;
    public Text playNowText;
    public Text GameNameText;
    public GameObject GamePadImage;
    public GameObject[] GameAdsLabes;
    /// <summary>
    /// AdjustmentObject is placed at InitPos while no game is chosen and moved to UpdatePos once
    /// the coroutine picks one.
    /// </summary>
    public Vector3 InitPos;
    public Vector3 UpdatePos;
    public GameObject[] AdjustmentObject;

    /// <summary>
    /// On Android this holds the chosen game's package name; on other platforms it holds its
    /// urlschema_iOS value. It stays empty until the coroutine picks a game.
    /// </summary>
    private string CurrentPlatformBundle = string.Empty;
    private string iOSStoreLink = string.Empty;
    /// <summary>
    /// Starts in the same hidden state that ShowCrossPromoUI resets to; the Button is disabled so
    /// clicks do nothing until a banner is revealed.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        for (int i = 0; i < AdjustmentObject.Length; i++)
        {
            AdjustmentObject[i].transform.localPosition = InitPos;
        }
        GetComponent<Image>().enabled = false;
        rawImage.enabled = false;
        playNowText.gameObject.SetActive(false);
        GamePadImage.SetActive(false);
        if (GameNameText != null)
        {
            GameNameText.gameObject.SetActive(false);
        }
        for (int i = 0; i < GameAdsLabes.Length; i++) {
            GameAdsLabes[i].SetActive(false);
        }
        GetComponent<Button>().enabled = false;
    }

    public void ShowCrossPromoUI()
    {
        // A banner still waiting from an earlier call is dropped.
        StopAllCoroutines();
        for (int i = 0; i < AdjustmentObject.Length; i++)
        {
            AdjustmentObject[i].transform.localPosition = InitPos;
        }
        GetComponent<Image>().enabled = false;
        rawImage.enabled = false;
        playNowText.gameObject.SetActive(false);
        GamePadImage.SetActive(false);
        if (GameNameText != null)
        {
            GameNameText.gameObject.SetActive(false);
        }
        for (int i = 0; i < GameAdsLabes.Length; i++) {
            GameAdsLabes[i].SetActive(false);
        }
        GetComponent<Button>().enabled = false;
        // With no network, the banner stays hidden and no coroutine is started.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        string data = DatabaseScript.GetDataWithoutKey("KIsCrossPromo");
        // Only the exact string "true" enables the promo; an empty or any other value keeps the
        // banner hidden.
        if (data != "true")
        {
            return;
        }
        data = DatabaseScript.GetDataWithoutKey("KCrossPromo");
        if (data != string.Empty)
        {
            // crossList is static and filled only while empty, so the JSON is parsed once and
            // later calls reuse the same entries, including icons already downloaded.
            if (PhoenixCrossPromoModel.crossList.Count == 0)
            {
                PhoenixCrossPromoModel.RootCrossPromoGames games = JsonUtility.FromJson<PhoenixCrossPromoModel.RootCrossPromoGames>(data);
                // Only the current platform's array is copied: Android entries keep Bundle and
                // ic_Android, and every other platform takes the iOS fields.
                if(Application.platform == RuntimePlatform.Android)
                {
                    for (int i = 0; i < games.AndroidGames.Length; i++)
                    {
                        PhoenixCrossPromoModel.crossList.Add(new PhoenixCrossPromoModel.CrossPromoGamesList() { Name = games.AndroidGames[i].Name, Bundle = games.AndroidGames[i].Bundle, ic_Android = games.AndroidGames[i].ic_Android });
                    }
                }else{
                    for (int i = 0; i < games.iOSGames.Length; i++)
                    {
                        PhoenixCrossPromoModel.crossList.Add(new PhoenixCrossPromoModel.CrossPromoGamesList() { Name = games.iOSGames[i].Name, iOSStorelink = games.iOSGames[i].iOSStorelink, urlschema_iOS = games.iOSGames[i].urlschema_iOS, ic_iOS = games.iOSGames[i].ic_iOS });
                    }
                }
            }
            StartCoroutine(WaitForAllDownloadComplete());
        }
    }

    /// <summary>
    /// Acts on the game chosen by the last coroutine run; the Button is enabled only after that
    /// choice, so a click through the UI sees a set CurrentPlatformBundle.
    /// </summary>
    public void PromoClick()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            if (checkPackageAppIsPresent(CurrentPlatformBundle))
            {
                bool failed = false;
                AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
                AndroidJavaObject launchIntent = null;
                // A failure from getLaunchIntentForPackage is caught, so the click does nothing
                // instead of throwing; the Java handles below are disposed either way.
                try
                {
                    launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", CurrentPlatformBundle);
                }
                catch (System.Exception)
                {
                    failed = true;
                }
                if (!failed)
                {
                    activity.Call("startActivity", launchIntent);
                }
                activityClass.Dispose();
                activity.Dispose();
                packageManager.Dispose();
                if (launchIntent != null)
                {
                    launchIntent.Dispose();
                }
            }
            else
            {
                // The package is not installed, so the Play Store page for it is opened instead.
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + CurrentPlatformBundle);
            }
        }else{
            // Off Android, the stored store link is opened only when running inside the Unity
            // editor.
            if (Application.isEditor)
            {
                Application.OpenURL(this.iOSStoreLink);
            }
        }
    }

    /// <summary>
    /// Marks the pending native popup as cross-promo info, then issues the native request.
    /// </summary>
    public void GameAdsInfoButton()
    {
        PlayerManagment.NativeType = PlayerManagment.NativePopType.CrossPromoInfo;
        MobileNativeRequest.NativeRequest();
    }

    /// <summary>
    /// On Android, walks every package from getInstalledPackages and returns true on the first
    /// exact name match. On any other platform it returns false, so nothing outside Android is ever
    /// reported as installed.
    /// </summary>
    private bool checkPackageAppIsPresent(string package)
    {
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
            int size = appList.Call<int>("size");
            for (int i = 0; i < size; i++)
            {
                AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
                string packageName = appInfo.Get<string>("packageName");
                if (packageName.CompareTo(package) == 0)
                {
                    return true;
                }
            }
        } else {
            if (Application.platform == RuntimePlatform.WindowsEditor) { return false; }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Picks a random entry and moves the adjustment objects. It starts the icon download if
    /// needed, polls each frame until that entry is downloaded, then reveals the banner with its
    /// icon and label.
    /// </summary>
    IEnumerator WaitForAllDownloadComplete()
    {
        yield return new WaitForSeconds(0.1f);
        rawImage.gameObject.SetActive(false);
        if (PhoenixCrossPromoModel.crossList.Count > 0) {
            // With integer arguments the upper bound is excluded, so 3 entries give Rnd as 0, 1 or
            // 2.
            int Rnd = Random.Range(0, PhoenixCrossPromoModel.crossList.Count);
            if (Application.platform == RuntimePlatform.Android) {
                CurrentPlatformBundle = PhoenixCrossPromoModel.crossList[Rnd].Bundle;
            }
            else {
                CurrentPlatformBundle = PhoenixCrossPromoModel.crossList[Rnd].urlschema_iOS;
                this.iOSStoreLink = PhoenixCrossPromoModel.crossList[Rnd].iOSStorelink;
            }
            for (int i = 0; i < AdjustmentObject.Length; i++)
            {
                AdjustmentObject[i].transform.localPosition = UpdatePos;
            }
            // An icon fetched by an earlier call is reused. Otherwise APIScript starts the
            // download, and the loop below waits for IsDownloaded to be set on an entry with this
            // name.
            if (!PhoenixCrossPromoModel.crossList[Rnd].IsDownloaded) {
                if (Application.platform == RuntimePlatform.Android) {
                    APIScript.Instance.DownLoadImage(PhoenixCrossPromoModel.crossList[Rnd], PhoenixCrossPromoModel.crossList[Rnd].ic_Android, RuntimePlatform.Android);
                }
                else {
                    APIScript.Instance.DownLoadImage(PhoenixCrossPromoModel.crossList[Rnd], PhoenixCrossPromoModel.crossList[Rnd].ic_iOS, RuntimePlatform.IPhonePlayer);
                }
            }

            // Polls once per frame; if the flag never becomes true, the loop runs until a later
            // ShowCrossPromoUI call stops it.
            while (!CheckCurrentImageDownloaded(PhoenixCrossPromoModel.crossList[Rnd].Name))
            {
                yield return null;
            }

            GetComponent<Image>().enabled = true;
            rawImage.enabled = true;
            playNowText.gameObject.SetActive(true);
            if (GameNameText != null)
            {
                // On Android the label says "Play Now" when the package is installed and "Install
                // Now" otherwise. On other platforms the text is set only in the editor and
                // otherwise keeps its previous value.
                if (Application.platform == RuntimePlatform.Android) {
                    if (checkPackageAppIsPresent(CurrentPlatformBundle))
                    {
                        GameNameText.text = PhoenixCrossPromoModel.crossList[Rnd].Name + "\n Play Now";
                    }
                    else
                    {
                        GameNameText.text = PhoenixCrossPromoModel.crossList[Rnd].Name + "\n Install Now";
                    }
                }else{
                    if (Application.isEditor)
                    {
                        GameNameText.text = PhoenixCrossPromoModel.crossList[Rnd].Name + "\n Install Now";
                    }
                }
                GameNameText.gameObject.SetActive(true);
            }
            // isLabel is filled by PhoenixCrossPromoModel.SetData and stays false if SetData was
            // never called.
            if (PhoenixCrossPromoModel.isLabel) {
               for (int i = 0; i < GameAdsLabes.Length; i++) {
                    GameAdsLabes[i].SetActive(true);
               }
            } else {
                for (int i = 0; i < GameAdsLabes.Length; i++) {
                    GameAdsLabes[i].SetActive(false);
                }
            }
            GamePadImage.SetActive(true);
            GetComponent<Button>().enabled = true;
            rawImage.texture = PhoenixCrossPromoModel.crossList[Rnd].Icon;
            rawImage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true when no entry is still pending, which includes an empty list.
    /// </summary>
    bool CheckAllImageDownloaded()
    {
        List<PhoenixCrossPromoModel.CrossPromoGamesList> tempList = PhoenixCrossPromoModel.crossList.Where(game => game.IsDownloaded == false).ToList();
        if (tempList.Count == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches by Name, so with duplicate names any downloaded one counts.
    /// </summary>
    bool CheckCurrentImageDownloaded(string gameName)
    {
        List<PhoenixCrossPromoModel.CrossPromoGamesList> tempList = PhoenixCrossPromoModel.crossList.Where(game => game.IsDownloaded == true && game.Name == gameName).ToList();
        if (tempList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// On a decode error Icon is left unchanged, but IsDownloaded is still set so the waiting loop
    /// stops.
    /// </summary>
    IEnumerator StartWebPDownload(PhoenixCrossPromoModel.CrossPromoGamesList items, string link)
    {
        WWW lWebStream = new WWW(link);
        yield return lWebStream;

        WebP.Error lError;
        var texture = lWebStream.bytes.CreateTexture2DFromWebP(true, true, out lError);

        if (lError == WebP.Error.Success)
        {
            items.Icon = texture;
        }
        items.IsDownloaded = true;
    }

    IEnumerator StartNormalImageDownload(PhoenixCrossPromoModel.CrossPromoGamesList items, string link)
    {
        // This 4x4 texture is a placeholder; LoadImageIntoTexture replaces its size and contents
        // with the downloaded image.
        items.Icon = new Texture2D(4, 4, TextureFormat.DXT1, false);
        using (WWW www = new WWW(link))
        {
            yield return www;
            www.LoadImageIntoTexture(items.Icon);
        }
        // Set once the request completes, so waiters stop polling.
        items.IsDownloaded = true;
    }
}

/// <summary>
/// Holds the shared promo state: the game list filled by PhoenixCrossPromo and the platform config
/// applied by SetData.
/// </summary>
public class PhoenixCrossPromoModel : MonoBehaviour
{
    /// <summary>
    /// JsonUtility maps the KCrossConfig JSON onto this shape, so field names must match the JSON
    /// keys.
    /// </summary>
    [System.Serializable]
    public struct RootCrossConfigObject
    {
        public Androids Android;
        public IOS iOS;

        [System.Serializable]
        public struct Androids
        {
            public bool isShow;
            public string MiniSec;
            public bool isLabel;
            public string Message;
        }

        [System.Serializable]
        public struct IOS
        {
            public bool isShow;
            public string MiniSec;
            public bool isLabel;
            public string Message;
        }
    }

    /// <summary>
    /// JSON shape of the KCrossPromo data, with one array per platform.
    /// </summary>
    [System.Serializable]
    public struct RootCrossPromoGames
    {
        public CrossPromoAndroidGame[] AndroidGames;
        public CrossPromoIOSGame[] iOSGames;
    }
    /// <summary>
    /// Runtime entry built from either platform struct; the other platform's fields stay null. Icon
    /// and IsDownloaded are filled by the download code.
    /// </summary>
    public class CrossPromoGamesList
    {
        public string Name { get; set; }
        public string Bundle { get; set; }
        public string iOSStorelink { get; set; }
        public string urlschema_iOS { get; set; }
        public string ic_Android { get; set; }
        public string ic_iOS { get; set; }
        public Texture2D Icon { get; set; }
        public bool IsDownloaded { get; set; }
    }

    [System.Serializable]
    public struct CrossPromoAndroidGame
    {
        public string Name;
        public string Bundle;
        public string ic_Android;
    }

    [System.Serializable]
    public struct CrossPromoIOSGame
    {
        public string Name;
        public string iOSStorelink;
        public string urlschema_iOS;
        public string ic_iOS;
    }

    /// <summary>
    /// Static and shared, so entries and downloaded icons persist across ShowCrossPromoUI calls.
    /// </summary>
    internal static List<CrossPromoGamesList> crossList = new List<CrossPromoGamesList>();

    /// <summary>
    /// Their initial values feed DefaultString; SetData overwrites them with the parsed config.
    /// </summary>
    private static bool Android_isShow = true;
    private static string Android_MiniSec = "0";
    private static bool Android_isLabel = true;
    private static string Android_Message = "this is a co-adverise will connect you to game.";
    private static bool iOS_isShow = true;
    private static string iOS_MiniSec = "0";
    private static bool iOS_isLabel = false;
    private static string iOS_Message = "this is a co-adverise will connect you to game.";
    /// <summary>
    /// Values for the running platform, copied in SetData; until then isShow and isLabel are false.
    /// </summary>
    internal static bool isShow = false;
    internal static string MiniSec = "0";
    internal static bool isLabel = false;
    internal static string Message = "this is a co-adverise will connect you to game.";

    /// <summary>
    /// Built once at type initialization. It sees the fields above because static fields initialize
    /// in textual order, and bools are lowercased into JSON true/false. SetData does not rebuild
    /// it.
    /// </summary>
    private static string DefaultString = "{  \r\n" +
        "   \"Android\":{  \r\n" +
            "      \"isShow\":" + Android_isShow.ToString().ToLower() + ",\r\n" +
            "      \"MiniSec\":\"" + Android_MiniSec + "\",\r\n" +
            "      \"isLabel\":" + Android_isLabel.ToString().ToLower() + ",\r\n" +
            "      \"Message\":\"" + Android_Message + "\"\r\n" +
        "   },\r\n" +
        "   \"iOS\":{  \r\n" +
            "      \"isShow\":" + iOS_isShow.ToString().ToLower() + ",\r\n" +
            "      \"MiniSec\":\"" + iOS_MiniSec + "\",\r\n" +
            "      \"isLabel\":" + iOS_isLabel.ToString().ToLower() + ",\r\n" +
            "      \"Message\":\"" + iOS_Message + "\"\r\n" +
        "   }\r\n" +
    "}";

    public static RootCrossConfigObject data;
    /// <summary>
    /// Reads KCrossConfig and substitutes DefaultString when it is empty. It writes the result
    /// back, so the default is persisted, then parses it and applies Android values on Android and
    /// iOS values everywhere else.
    /// </summary>
    public static void SetData()
    {
        string data = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KCrossConfig);
        if (data == string.Empty)
        {
            data = DefaultString;
        }
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KCrossConfig, data, true);
        PhoenixCrossPromoModel.data = JsonUtility.FromJson<PhoenixCrossPromoModel.RootCrossConfigObject>(data);
        Android_isShow = PhoenixCrossPromoModel.data.Android.isShow;
        Android_MiniSec = PhoenixCrossPromoModel.data.Android.MiniSec;
        Android_isLabel = PhoenixCrossPromoModel.data.Android.isLabel;
        Android_Message = PhoenixCrossPromoModel.data.Android.Message;
        iOS_isShow = PhoenixCrossPromoModel.data.iOS.isShow;
        iOS_MiniSec = PhoenixCrossPromoModel.data.iOS.MiniSec;
        iOS_isLabel = PhoenixCrossPromoModel.data.iOS.isLabel;
        iOS_Message = PhoenixCrossPromoModel.data.iOS.Message;
        if(Application.platform == RuntimePlatform.Android)
        {
            isShow = Android_isShow;
            MiniSec = Android_MiniSec;
            isLabel = Android_isLabel;
            Message = Android_Message;
        }else{
            isShow = iOS_isShow;
            MiniSec = iOS_MiniSec;
            isLabel = iOS_isLabel;
            Message = iOS_Message;
        }
    }
}

/*
 * Holds the ad network settings for Google, Facebook and Unity, and picks the set for the running
 * platform. SetData reads a JSON config from DatabaseScript. When nothing is stored, it falls back
 * to a built-in JSON text assembled from the private per-platform fields. It parses the text into
 * RootPhoenixAdsObject, then copies the Android or iOS section into the public static fields and
 * country lists. Until SetData runs, those public fields hold false, empty strings and empty
 * lists.
 */
using System;
using System.Collections.Generic;
using AlneZo;
public class PhoenixAdsModel 
{
    
    // Android
    static string Google_Android_BannerId           =   "YOUR_ADMOB_ANDROID_BANNER_ID";
    static string Google_Android_InterstrialId      =   "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

    // iOS
    static string Google_iOS_BannerId               =   "YOUR_ADMOB_IOS_BANNER_ID";
    static string Google_iOS_InterstrialId          =   "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

    // Test ID Android & iOS
    internal static string Google_Test_Android_BannerId        =   "ca-app-pub-3940256099942544/6300978111";
    internal static string Google_Test_Android_InterstrialId   =   "ca-app-pub-3940256099942544/1033173712";

    internal static string Google_Test_iOS_BannerId            =   "ca-app-pub-3940256099942544/2934735716";
    internal static string Google_Test_iOS_InterstrialId       =   "ca-app-pub-3940256099942544/4411468910";

    // Android
    static string Unity_Android_GameId              =   "";
    static string Unity_Android_PlacementId         =   "rewardedVideo";
    
    // iOS
    static string Unity_iOS_GameId                  =   "";
    static string Unity_iOS_PlacementId             =   "rewardedVideo";


    
    // Android
    static string Facebook_Android_BannerId         =   "YOUR_FB_ANDROID_BANNER_PLACEMENT_ID";
    static string Facebook_Android_InterstrialId    =   "YOUR_FB_ANDROID_INTERSTITIAL_PLACEMENT_ID";

    //iOS
    static string Facebook_iOS_BannerId             =   "YOUR_FB_IOS_BANNER_PLACEMENT_ID";
    static string Facebook_iOS_InterstrialId        =   "YOUR_FB_IOS_INTERSTITIAL_PLACEMENT_ID";

    /// <summary>
    /// Per-platform flag defaults, used twice: written into DefaultString, and passed as lowercase
    /// "true"/"false" text to DefaultValues.Bool in SetData alongside the stored value.
    /// </summary>
    static bool Is_Android_FbTesting                =   false;
    static bool Is_Android_FbPriority               =   true;
    static bool Is_Android_Alternative              =   false;


    static bool Is_iOS_FbTesting                    =   false;
    static bool Is_iOS_FbPriority                   =   true;
    static bool Is_iOS_Alternative                  =   false;

    /// <summary>
    /// Resolved flags for the running platform, written by SetData.
    /// </summary>
    public static bool Is_FbTesting                 = false;
    public static bool Is_FbPriority                = false;
    public static bool Is_Alternative               = false;

    /// <summary>
    /// Resolved IDs for the running platform; SetData overwrites every one of them on each call.
    /// </summary>
    public static string Facebook_BannerId          = string.Empty;
    public static string Facebook_InterstrialId     = string.Empty;
    
    public static string Unity_GameId               = string.Empty;
    public static string Unity_PlacementId          = string.Empty;

    public static string Google_BannerId            = string.Empty;
    public static string Google_InterstrialId       = string.Empty;
    /// <summary>
    /// Filled from GoogleVideoId, a key DefaultString does not contain, so the default config gives
    /// it no value of its own.
    /// </summary>
    public static string Google_VideoId             = string.Empty;

    /// <summary>
    /// Country code lists split from the CountryCode entries; SetData replaces both lists on each
    /// call.
    /// </summary>
    public static List<string> Google_Filter_Country = new List<string>();
    public static List<string> Facebook_Filter_Country = new List<string>();

    /// <summary>
    /// Static fields initialize in textual order, so this concatenation sees the values assigned
    /// above. It is built once, when the class initializes, and later changes to those fields do
    /// not alter it. Flags are written as quoted lowercase strings such as "true" to match the
    /// string-typed flag fields in the structs. Both CountryCode entries are empty.
    /// </summary>
    static string DefaultString                     =     
@"{  
    ""Android"":{  
        ""UnityGameId"" : """+Unity_Android_GameId+ @""",
        ""UnityPlacementId"" : """+Unity_Android_PlacementId+ @""",
        ""FbInterstrialId"" : """+Facebook_Android_InterstrialId+ @""",
        ""FbBannerId"" : """+Facebook_Android_BannerId+ @""",
        ""GoogleBannerId"" : """+Google_Android_BannerId+ @""",
        ""GoogleInterstrialId"" : """+Google_Android_InterstrialId+ @""",
        ""IsFbPriority"":""" + Is_Android_FbPriority.ToString().ToLower() + @""",
        ""IsFbTesting"":""" + Is_Android_FbTesting.ToString().ToLower()  + @""",
        ""IsAlternative"":""" + Is_Android_Alternative.ToString().ToLower() + @""",
        ""CountryCode"":{  
            ""Google"":"""",
            ""Facebook"":""""
        }
    },
    ""iOS"":{  
        ""UnityGameId"" : """+Unity_iOS_GameId+ @""",
        ""UnityPlacementId"" : """+Unity_iOS_PlacementId+ @""",
        ""FbInterstrialId"" : """+Facebook_iOS_InterstrialId+ @""",
        ""FbBannerId"" : """+Facebook_iOS_BannerId+ @""",
        ""GoogleBannerId"" : """+Google_iOS_BannerId+ @""",
        ""GoogleInterstrialId"" : """+Google_iOS_InterstrialId+ @""",
        ""IsFbPriority"":""" + Is_iOS_FbPriority.ToString().ToLower() + @""",
        ""IsFbTesting"":""" + Is_iOS_FbTesting.ToString().ToLower()  + @""",
        ""IsAlternative"":""" + Is_iOS_Alternative.ToString().ToLower() + @""",
        ""CountryCode"":{  
            ""Google"":"""",  
            ""Facebook"":""""  
        }
    }
}";

    /// <summary>
    /// Shape JsonUtility maps the config onto: each JSON key fills the field of the same name, and
    /// nested objects fill the nested structs. Flags stay strings because the JSON quotes them.
    /// </summary>
    [Serializable]
    public struct RootPhoenixAdsObject
    {
        public Androids Android;
        public IOS iOS;

        /// <summary>
        /// Androids and IOS carry the same fields, one struct per platform section of the JSON.
        /// </summary>
        [Serializable]
        public struct Androids
        {
            public string UnityGameId;
            public string UnityPlacementId;
            public string FbInterstrialId;
            public string FbBannerId;
            public string GoogleBannerId;
            public string GoogleInterstrialId;
            public string GoogleVideoId;
            public string IsFbPriority;
            public string IsFbTesting;
            public string IsAlternative;
            public CountryCodes CountryCode;
        }

        /// <summary>
        /// Google and Facebook each hold a comma-separated list of country codes, split in SetData.
        /// </summary>
        [Serializable]
        public struct CountryCodes
        {
            public string Google;
            public string Facebook;
        }

        [Serializable]
        public struct IOS
        {
            public string UnityGameId;
            public string UnityPlacementId;
            public string FbInterstrialId;
            public string FbBannerId;
            public string GoogleBannerId;
            public string GoogleInterstrialId;
            public string GoogleVideoId;
            public string IsFbPriority;
            public string IsFbTesting;
            public string IsAlternative;
            public CountryCodes CountryCode;
        }
    }
    /// <summary>
    /// Last parsed config, keeping both platform sections although only one is copied out.
    /// </summary>
    public static RootPhoenixAdsObject data;


    /// <summary>
    /// Each call reloads the config and rebuilds every public field and list from it.
    /// </summary>
    public static void SetData() 
    {
        CountryModel.SetData();

        string _data    =   DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAdsConfig);
        // Only an exact empty string selects the built-in default; any other stored text is parsed
        // as it is.
        if (_data == string.Empty) 
        {
            _data = DefaultString;
        }
        // The text about to be parsed, stored or default, is handed back to DatabaseScript under
        // the same key.
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAdsConfig, _data,true);
        

        data = UnityEngine.JsonUtility.FromJson<RootPhoenixAdsObject>(_data);

        // Fresh lists on each call, so entries from an earlier call do not pile up.
        Google_Filter_Country = new List<string>();
        Facebook_Filter_Country = new List<string>();

        // Every platform other than Android, including the editor and desktop players, takes the
        // iOS branch.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) // Andorid
        {
            // bool.ToString() yields "False" or "True", lowered to "false" or "true" so the
            // fallback text has the same form as the JSON values; for example,
            // Is_Android_FbTesting being false passes "false".
            Is_FbTesting                    = DefaultValues.Bool(data.Android.IsFbTesting,Is_Android_FbTesting.ToString().ToLower());
            Is_FbPriority                   = DefaultValues.Bool(data.Android.IsFbPriority, Is_Android_FbPriority.ToString().ToLower());
            Is_Alternative                  = DefaultValues.Bool(data.Android.IsAlternative, Is_Android_Alternative.ToString().ToLower());
            Facebook_BannerId               = data.Android.FbBannerId;
            Facebook_InterstrialId          = data.Android.FbInterstrialId;
            Unity_GameId                    = data.Android.UnityGameId;
            Unity_PlacementId               = data.Android.UnityPlacementId;
            Google_BannerId                 = data.Android.GoogleBannerId;
            Google_InterstrialId            = data.Android.GoogleInterstrialId;
            Google_VideoId                  = data.Android.GoogleVideoId;

            // Unlike the iOS branch, blank pieces are kept. The default empty Google entry splits
            // to one empty string, so the list holds a single "" item, and "US,,IN" gives "US", ""
            // and "IN".
            string[] Google_Country         = data.Android.CountryCode.Google.Split(',');
            for (int index = 0; index < Google_Country.Length; index++)
            {
                // Each piece is trimmed, so "US, IN" gives "US" and "IN".
                Google_Filter_Country.Add(Google_Country[index].Trim());
            }
            // Facebook codes follow the same rule as the Google ones above, keeping blank pieces.
            string[] Facebook_Country       = data.Android.CountryCode.Facebook.Split(',');
            for (int index = 0; index < Facebook_Country.Length; index++)
            {
                Facebook_Filter_Country.Add(Facebook_Country[index].Trim());
            }
        }
        else
        {
            // Same resolution as the Android branch, using the iOS section and the iOS flag
            // defaults.
            Is_FbTesting                    = DefaultValues.Bool(data.iOS.IsFbTesting, Is_iOS_FbTesting.ToString().ToLower());
            Is_FbPriority                   = DefaultValues.Bool(data.iOS.IsFbPriority, Is_iOS_FbPriority.ToString().ToLower());
            Is_Alternative                  = DefaultValues.Bool(data.iOS.IsAlternative, Is_iOS_Alternative.ToString().ToLower());
            Facebook_BannerId               = data.iOS.FbBannerId;
            Facebook_InterstrialId          = data.iOS.FbInterstrialId;
            Unity_GameId                    = data.iOS.UnityGameId;
            Unity_PlacementId               = data.iOS.UnityPlacementId;
            Google_BannerId                 = data.iOS.GoogleBannerId;
            Google_InterstrialId            = data.iOS.GoogleInterstrialId;
            Google_VideoId                  = data.iOS.GoogleVideoId;

            // With the default empty entry, Split gives one empty piece, which the check below
            // skips, leaving the list empty.
            string[] Google_Country         = data.iOS.CountryCode.Google.Split(',');
            for (int index = 0; index < Google_Country.Length; index++)
            {
                // Blank pieces are dropped, so an empty setting gives an empty list. Kept pieces
                // are trimmed, so "US, IN" stores "IN".
                if(Google_Country[index].Trim() != string.Empty)
                    Google_Filter_Country.Add(Google_Country[index].Trim());
            }
            // Facebook codes get the same blank-dropping filter as the Google ones.
            string[] Facebook_Country       = data.iOS.CountryCode.Facebook.Split(',');
            for (int index = 0; index < Facebook_Country.Length; index++)
            {
                if (Facebook_Country[index].Trim() != string.Empty)
                    Facebook_Filter_Country.Add(Facebook_Country[index].Trim());
            }
        }   
    }
}

/*
 * Wraps PlayerPrefs as string storage, keyed either by the name of a DatabaseKey enum member or by
 * a raw string, and saves to disk after every write. DefaultValues turns the stored strings into
 * typed values. It substitutes a default when the stored string is empty, which is what GetString
 * returns for a key that is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using UnityEngine.SceneManagement;
using AlneZo;


public class DatabaseScript : MonoBehaviour {

	/// <summary>
	/// Save flushes to disk on every call, so each write persists even if the app ends abruptly
	/// afterwards.
	/// </summary>
	internal static void SetData(PhoenixDatabaseKey.DatabaseKey key,string value,bool removeOldEntry=true){
		if (removeOldEntry) {
			DeleteData (key);
		}
		PlayerPrefs.SetString (key.ToString (), value);
		PlayerPrefs.Save ();
	}

	internal static void SetDataWithoutKey(string key,string value,bool removeOldEntry=true){
		if (removeOldEntry) {
			DeleteDataWithoutKey (key);
		}
		PlayerPrefs.SetString (key.ToString (), value);
		PlayerPrefs.Save ();
	}

	//----------------GET DATA-------------------------
	internal static string GetData(PhoenixDatabaseKey.DatabaseKey key){
		// A missing key yields the empty string, not null.
		return PlayerPrefs.GetString (key.ToString ());
	}

	internal static string GetDataWithoutKey(string key){
		return PlayerPrefs.GetString (key.ToString ());
	}

	//-------------------DELETE DATA---------------
	internal static void DeleteData(PhoenixDatabaseKey.DatabaseKey key){
		// A key is deleted only when its stored value is non-empty. Any exception raised during
		// the lookup or the delete is discarded, so the caller never sees an error.
		try{
			string getData = GetData (key);
			if (getData != string.Empty) {
				PlayerPrefs.DeleteKey (key.ToString ());
			}
		}
		catch{
			
		}
	}

	internal static void DeleteDataWithoutKey(string key){
		try{
			string getData = GetDataWithoutKey (key);
			if (getData != string.Empty) {
				PlayerPrefs.DeleteKey (key.ToString ());
			}
		}
		catch{
			
		}
	}

	internal static void ClearAllData(bool isSure){
		if (isSure) {
			PlayerPrefs.DeleteAll ();
		}
    }
   
}


/// <summary>
/// Default value for database on null & empty.
/// </summary>
namespace AlneZo
{
    public class DefaultValues : MonoBehaviour
    {

        /// <summary>
        /// Only the empty string is replaced. Int("", "5") gives 5 and Int("12") gives 12, while a
        /// non-numeric value such as "abc" throws FormatException.
        /// </summary>
        public static int Int(string oldValue, string defaultValue = "0")
        {
            if (oldValue == string.Empty)
            {
                oldValue = defaultValue;
            }
            return Convert.ToInt32(oldValue);
        }

        public static bool Bool(string oldValue, string defaultValue = "false")
        {
            if (oldValue == string.Empty)
            {
                oldValue = defaultValue;
            }
            return Convert.ToBoolean(oldValue);
        }

        /// <summary>
        /// A null input is returned as it is, because only the empty string triggers the default.
        /// </summary>
        public static string String(string oldValue, string defaultValue = "")
        {
            if (oldValue == string.Empty)
            {
                oldValue = defaultValue;
            }
            return oldValue;
        }

        public static float Float(string oldValue, string defaultValue = "0")
        {
            if (oldValue == string.Empty)
            {
                oldValue = defaultValue;
            }
            return Convert.ToSingle(oldValue);
        }

        public static double Double(string oldValue, string defaultValue = "0")
        {
            if (oldValue == string.Empty)
            {
                oldValue = defaultValue;
            }
            return Convert.ToDouble(oldValue);
        }
    }
}

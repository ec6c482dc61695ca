/*
 * Decides whether to show an update popup. It compares the remote version in PlayerManagment with
 * both the installed version and the version last acknowledged in PlayerPrefs. The check runs
 * again each time the app resumes.
 */
using AlneZo;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VersionUpdater : MonoBehaviour
{
    public static VersionUpdater Instance;
    void Awake()
    {
        Instance = this;
    }
	public void CheckUpdateAvailable()
	{
		string getHardPopUpVersion = DatabaseScript.GetData (PhoenixDatabaseKey.DatabaseKey.KHardPopUpVersion);

			if (Application.platform == RuntimePlatform.Android)
			{

				if (PlayerManagment.HardAnroidMsg == string.Empty)
				{
					return;
				}
				if (PlayerManagment.VersionAndroid == string.Empty) {
					PlayerManagment.VersionAndroid = "1.0";
				}

				if (getHardPopUpVersion == string.Empty) {
					getHardPopUpVersion = "1.0";
				}


				// A popup appears only when the remote version is newer than both the installed
				// and the stored version. For example, with remote "1.2", installed "1.0" and
				// nothing stored (read as "1.0"), 1.2 > 1.0 and 1.0 < 1.2, so it shows. Once "1.2"
				// is stored, 1.2 < 1.2 is false and the popup stops.
				if(Convert.ToSingle(PlayerManagment.VersionAndroid) > Convert.ToSingle(Application.version) && Convert.ToSingle(getHardPopUpVersion) < Convert.ToSingle(PlayerManagment.VersionAndroid))
				{
					if (PlayerManagment.HardAndroid == "1")
					{
						PlayerManagment.NativeType = PlayerManagment.NativePopType.VersionHard;
						AlneZo.MobileNativeRequest.NativeRequest ();
					} else {
						PlayerManagment.NativeType = PlayerManagment.NativePopType.VersionSoft;
						AlneZo.MobileNativeRequest.NativeRequest ();
					}
				}
			} else {
				// Every platform other than Android, the editor included, takes this iOS branch.
				if (PlayerManagment.HardiOSMsg == string.Empty)
				{
					return;
				}

				if (PlayerManagment.VersioniOS == string.Empty) {
					PlayerManagment.VersioniOS = "1.0";
				}

				if (getHardPopUpVersion == string.Empty) {
					getHardPopUpVersion = "1.0";
				}


				if (Convert.ToSingle (PlayerManagment.VersioniOS) > Convert.ToSingle (Application.version) && Convert.ToSingle (getHardPopUpVersion) < Convert.ToSingle (PlayerManagment.VersioniOS)) {
					if (PlayerManagment.HardiOS == "1") {
						PlayerManagment.NativeType = PlayerManagment.NativePopType.VersionHard;
						AlneZo.MobileNativeRequest.NativeRequest ();
					} else {
						PlayerManagment.NativeType = PlayerManagment.NativePopType.VersionSoft;
						AlneZo.MobileNativeRequest.NativeRequest ();
					}
				}
			}
	}

    void OnApplicationPause(bool isPause)
    {
        // Runs on resume, when isPause is false, and not when the app goes to the background.
        if (isPause == false)
        {
            CheckUpdateAvailable();
        }
    }
   
}

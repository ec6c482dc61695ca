/*
 * Schedules and cancels local Android notifications that bring the player back; on iPhone and
 * macOS players both methods do nothing. A repeating schedule posts two notifications, one after
 * the given delay and one after 691200 seconds (8 days). Both ids are saved through DatabaseScript
 * so ClearWeeklyNotification can cancel them later. SetWeeklyNotification clears before
 * scheduling, so the earlier pair is cancelled rather than just overwritten in storage.
 */
using System;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class PhoenixNotification : MonoBehaviour {

	public static PhoenixNotification Instance;
	
	public void RegisterNotification() {
	}

	void Awake() {

		// Only the first instance becomes Instance and survives scene loads; later ones stay but
		// are not referenced.
		if(!PlayerManagment.IsOneTimeNotification) {
			PlayerManagment.IsOneTimeNotification = true;
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public void SetWeeklyNotification(bool isClearAndSet) {
		if(isClearAndSet) {
			// With no message it returns before clearing, so earlier notifications stay scheduled.
			if(PlayerManagment.LocalNotiLeaveMsg == string.Empty)
				return;
			
			ClearWeeklyNotification();
			// 86400 seconds is one day.
			SetNotifiction(PlayerManagment.LocalNotiLeaveMsg,86400,true);
		}
		else {
			ClearWeeklyNotification();
		}
	}

	void OnApplicationPause(bool isPause) {
	}

	public void SetNotifiction(string notificationMessage, double tim, bool isRepeat) {
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
		}
		else if(Application.platform == RuntimePlatform.Android) {
			int id = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(tim), PlayerManagment.GameName, notificationMessage,
			                                                new Color(0, 0.6f, 1), NotificationIcon.Bell);
			// Without isRepeat the id is not saved, so ClearWeeklyNotification cannot cancel it.
			if(isRepeat) {
				DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId,id.ToString(),true);
				
				id = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(691200), PlayerManagment.GameName, notificationMessage,
				                                         new Color(0, 0.6f, 1), NotificationIcon.Bell);
				DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId,id.ToString(),true);
			}
		}
	}

	private void SetData() {
		PlayerPrefs.SetString("SetNoti","true");
		PlayerPrefs.Save();
	}
	
	private string GetData() {
		// PlayerPrefs.GetString returns an empty string when SetNoti was never written.
		return PlayerPrefs.GetString("SetNoti");
	}

	public void ClearWeeklyNotification() {
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
		}
		else if(Application.platform == RuntimePlatform.Android) {
			string str = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId);
			if(str != string.Empty) {
				NotificationManager.Cancel(Convert.ToInt32(str));
				DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId,string.Empty,true);
				// The week id is read only when a day id was stored, and each id is blanked once
				// cancelled.
				str = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId);
				if(str != string.Empty) {
					NotificationManager.Cancel(Convert.ToInt32(str));
					DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId,string.Empty,true);
				}
			}
		}
	}
}

public class IOSLocalNotification {
}

/*
 * Requests Android runtime permissions and reacts to the answers, chaining a fine-location request
 * after any other permission is handled. currentPermission is static and tells the shared
 * callbacks which request they answer, so a new request replaces the one they report on.
 * AndroidPermissionPage opens the system app-settings screen and sets IsPermissionOpen. On resume,
 * the code then either asks again through the native request or moves on to the location request.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PhoenixAndroidPermission : MonoBehaviour {

	internal static AndroidPermission currentPermission;
	internal static bool IsPermissionOpen = false;
	public static PhoenixAndroidPermission Instance;
	static string alreadyOurUserCheack = string.Empty;

	/// <summary>
	/// Only the first instance becomes Instance and survives scene loads; later ones remove this
	/// component and leave their GameObject in place.
	/// </summary>
	void Awake() {
		if(!PlayerManagment.IsOneTimePermissionLoad) {
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
			PlayerManagment.IsOneTimePermissionLoad = true;
		}
		else {
			Destroy(this);
		}
	}

	void OnAllow()
	{
		IsPermissionOpen = false;
		// Any permission other than fine location leads on to a fine-location request, and the
		// answer to that one ends the chain.
		if(currentPermission != AndroidPermission.ACCESS_FINE_LOCATION) {
			RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
			HudScript.Instance.HudActivated();
			APIScript.Instance.PermissionDone();
		}
		else {
			if (!MarketingScript.checkPackageAppIsPresent())
			{
				HudScript.Instance.HudDeactivated();
			}
		}
	}

	void OnDeny()
	{
		// A refused non-location permission sets the native pop-up type to Permission before
		// raising the native request.
		if(currentPermission !=  AndroidPermission.ACCESS_FINE_LOCATION) {
			PlayerManagment.NativeType = PlayerManagment.NativePopType.Permission;
			AlneZo.MobileNativeRequest.NativeRequest();
		}
		else {
			if (!MarketingScript.checkPackageAppIsPresent())
			{
				HudScript.Instance.HudDeactivated();
			}
		}
	}

	void OnDenyAndNeverAskAgain()
	{
		
		if(currentPermission !=  AndroidPermission.ACCESS_FINE_LOCATION) {
			PlayerManagment.NativeType = PlayerManagment.NativePopType.Permission;
			AlneZo.MobileNativeRequest.NativeRequest();
		}
		else {
			if (!MarketingScript.checkPackageAppIsPresent())
			{
				HudScript.Instance.HudDeactivated();
			}
		}
	}

	public bool RequestPermission(AndroidPermission permission)
	{
		// Fine location skips both checks below and is always requested. Other permissions return
		// false when checkPackageAppIsPresent is false, and return true without a prompt when
		// already granted.
		if(permission != AndroidPermission.ACCESS_FINE_LOCATION) {
			if(!MarketingScript.checkPackageAppIsPresent())
				return false;
			if (UniAndroidPermission.IsPermitted(permission))
			{
				return true;
			}
		}
		currentPermission = permission;
		UniAndroidPermission.RequestPermission(permission, OnAllow, OnDeny, OnDenyAndNeverAskAgain);
		return true;
	}

	public bool CheckOurMarketingUser() {
		// The storage-permission result of the first call is cached as "true" or "false" in a
		// static string and returned by every later call, even if the permission changes.
		if(alreadyOurUserCheack == string.Empty) {
			if(UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE)) {
				alreadyOurUserCheack = "true";
				return true;
			}
			else {
				alreadyOurUserCheack = "false";
				return	false;
			}
		}
		else {
			return Convert.ToBoolean(alreadyOurUserCheack);
		}
	}

	void OnApplicationPause(bool pause)
	{
		// Runs on resume (pause false) after the settings page. If storage is still refused, it
		// asks again and keeps IsPermissionOpen set; if granted, it moves on and clears the flag.
		if(!pause && MarketingScript.checkPackageAppIsPresent()) {
			if(!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE) && IsPermissionOpen) {
				PlayerManagment.NativeType = PlayerManagment.NativePopType.Permission;
				AlneZo.MobileNativeRequest.NativeRequest();
			}
			else if(IsPermissionOpen) {
				RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
				HudScript.Instance.HudActivated();
				APIScript.Instance.PermissionDone();
				IsPermissionOpen = false;
			}
		}
	}
	
	public void AndroidPermissionPage() {
		if(!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE)) {
			// Set before launching so the resume handler knows the settings page was opened; it
			// stays set if launching throws.
			IsPermissionOpen = true;
			try {
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using(AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))	
					using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
					using (AndroidJavaObject uriObject =  uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", PlayerManagment.BundleId, null))
					using (AndroidJavaObject settingsIntent = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject))
					{
						settingsIntent.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
						settingsIntent.Call<AndroidJavaObject>("setFlags", 0x10000000); // FLAG_ACTIVITY_NEW_TASK
						objActivity.Call("startActivity", settingsIntent);
					}
				}
			}
			catch (Exception e) {
				Debug.LogException(e);
			}     
		}
	}
}

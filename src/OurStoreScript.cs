/*
 * Shows one random game from the shared PlayerManagment.moreList as a button with its name and a
 * downloaded image, and opens its store link when clicked. If the list is empty at Start, it
 * fetches the store JSON with a blocking request and keeps entries for the current platform. It
 * fills the list, then picks an entry. Awake sets Instance for other scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OurStoreScript:MonoBehaviour {
	public static
	OurStoreScript
	Instance;
	private
	string
	StoreLink;
	public
	GameObject
	GameButton;
	public
	Text
	GameNameText;
	public
	Image
	ViewImg;
	void
	Awake() {
		Instance = this;
	}
	void
	Start() {
		if (PlayerManagment.moreList.Count > 0) {
			GetRandomGame();
		} else {
			GetMoreGamesDetails();
		}
	}
	public void
	GetMoreGamesDetails() {
		if (PlayerManagment.IsOurStoreLoad == false) {
			return;
		}
		if (PlayerManagment.APIOurStoreLink == string.Empty) {
			return;
		}
		// The list is replaced before the request, so a failed fetch leaves it empty.
		PlayerManagment.moreList = new List < MoreGameDetails > ();
		var
		json = HttpGet(PlayerManagment.APIOurStoreLink);
		// A failed request gives no text, and the store stays hidden.
		if (json == null) {
			return;
		}
		RootObjectOurStore rm = JsonUtility.FromJson < RootObjectOurStore > (json);
		// The count covers every entry, before platform filtering.
		PlayerManagment.OurStoreItemLenght = rm.data.Length;
		for (int i = 0; i < rm.data.Length; i++) {
			if (Application.platform == RuntimePlatform.Android) {
				// Keeps entries that are not this game's own bundle and for which the
				// installed-package check returns false.
				if (rm.data[i].android != PlayerManagment.BundleId && CheckAndroidGameNotInstalled(rm.data[i].android) == false) {
					PlayerManagment.moreList.Add(new MoreGameDetails{
						imagePath = rm.data[i].imagePath, gameName = rm.data[i].gameName, storeLink = rm.data[i].android
					});
				}
			} else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
				if (rm.data[i].iOS != PlayerManagment.IosAppId) {
					PlayerManagment.moreList.Add(new MoreGameDetails{
						imagePath = rm.data[i].imagePath, gameName = rm.data[i].gameName, storeLink = rm.data[i].iOS
					});
				}
			} else {
				// Other platforms get a placeholder link.
				PlayerManagment.moreList.Add(new MoreGameDetails{
					imagePath = rm.data[i].imagePath, gameName = rm.data[i].gameName, storeLink = "https://www.google.com"
				});
			}
		}
		GetRandomGame();
	}
	private
	bool CheckAndroidGameNotInstalled(string bundleName) {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic < AndroidJavaObject > ("currentActivity");
			AndroidJavaObject PackageManager = currentActivity.Call < AndroidJavaObject > ("getPackageManager");
			AndroidJavaObject installedPackages = PackageManager.Call < AndroidJavaObject > ("getInstalledPackages", 0);
			int packagesCount = installedPackages.Call < int > ("size");
			for (int i = 0; i < packagesCount; i++) {
				AndroidJavaObject packageInfo = installedPackages.Call < AndroidJavaObject > ("get", i);
				string packageName = packageInfo.Get < string > ("packageName");
				if (packageName.CompareTo(bundleName) == 0) {
					return true;
				}
			}
		} else {
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				return false;
			}
			return true;
		}
		return false;
	}
	public
	void GetRandomGame() {
		// The button is hidden first, so it stays hidden when the list is empty.
		GameButton.SetActive(false);
		int length = PlayerManagment.moreList.Count;
		if (length == 0) {
			return;
		}
		// The upper bound is exclusive, so a length of 3 yields 0, 1 or 2.
		int index = UnityEngine.Random.Range(0, length);
		MoreGameDetails moreGame = PlayerManagment.moreList[index];
		GameNameText.text = moreGame.gameName;
		StoreLink = moreGame.storeLink;
		GameButton.SetActive(true);
		StartCoroutine(WaitForDownloadImage(moreGame.imagePath));
	}
	/// <summary>
	/// Blocks the calling thread. Any exception is swallowed and null is returned.
	/// </summary>
	private
	string HttpGet(string url) {
		System.Net.HttpWebRequest request = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
		string result = null;
		try {
			using(System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse) {
				System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream());
				result = reader.ReadToEnd();
			}
		} catch {}
		return result;
	}
	private
	IEnumerator WaitForDownloadImage(string path) {
		var
		www = new WWW(path);
		// Resumes once the download finishes.
		yield
		return www;
		Texture2D texture = www.texture;
		// The sprite spans the whole texture with a centred pivot. SetNativeSize sizes the image
		// to its pixels.
		ViewImg.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		ViewImg.SetNativeSize();
	}
	public
	void ButtonClicked() {
		CommonScript.Instance.ButtonClickSound();
		Application.OpenURL(StoreLink);
	}
	/// <summary>
	/// Mirrors the store JSON for JsonUtility. Each data entry holds one game's name, image and
	/// per-platform store links.
	/// </summary>
	[System.Serializable]
	public
	struct
	RootObjectOurStore {
		public
		bool
		status;
		public
		string
		message;
		public
		ArrayEntry[] data;
		[System.Serializable]
		public
		struct
		ArrayEntry {
			public
			string
			imagePath;
			public
			string
			iOS;
			public
			string
			gameName;
			public
			string
			android;
		}
	}
}

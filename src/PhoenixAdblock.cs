/*
 * Shows a pop-up that offers a timed ad-free period or a one-off remove-ads purchase, and handles
 * its two buttons. ShowAdblockPopUp fills both texts from PlayerManagment values with fallbacks.
 * Both handlers share one click guard, hide the panel and record the current time, and only
 * RemoveAdsButton then starts the purchase.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class PhoenixAdblock : MonoBehaviour {

	/// <summary>
	/// Awake sets this to the instance that woke last, so other code can reach the pop-up.
	/// </summary>
	public static PhoenixAdblock Instance = null;

	public GameObject PhoenixAdblockPanel;
	public Text OrBottomtext;
	public Text OrTopText;

	void Awake() {
		Instance = this;
	}

	public void ShowAdblockPopUp() {
		AlneZo.PhoenixIAPManager.Instatnce.GetPrices();
		// An empty price or duration string falls back to a fixed default, so the texts are never
		// built from blanks.
		if(PlayerManagment.RemoveAdsPrice == string.Empty) {
			PlayerManagment.RemoveAdsPrice = "$ 1.99";
		}
		if(PlayerManagment.AdblockTimeInSec == string.Empty) {
			PlayerManagment.AdblockTimeInSec = "7200";
		}
		OrTopText.text = "If you visit an appropriate ad for you then #AdBlock# will not let you disturb for " + GetRealTimeFromTotalSeconds(Convert.ToDouble(PlayerManagment.AdblockTimeInSec)) + " hour.";
		OrBottomtext.text = "You can buy once in #LIFETIME# for <b><color="
			+ PlayerManagment.PhoenixAdblockColor + ">" + PlayerManagment.RemoveAdsPrice + "</color></b>";
		PhoenixAdblockPanel.SetActive(true);
	}

	/// <summary>
	/// Whole hours from a second count, cut toward zero: 7200 gives 2 and 5400 gives 1. If
	/// TimeSpan.FromSeconds throws for an out-of-range value, 2 is returned.
	/// </summary>
	int GetRealTimeFromTotalSeconds(double sc) {
		int value = 2;
		try {
			value = (int)TimeSpan.FromSeconds(sc).TotalHours;
		}
		catch {
		}
		return value;
	}

	public void RemoveAdsButton() {
		// Does nothing while IsButtonClickEnable reports true.
		if(CommonScript.Instance.IsButtonClickEnable()) 
			return;
		
		CommonScript.Instance.SetButtonClickEnable();
		ButtonClickSound();
		PhoenixAdblockPanel.SetActive (false);
		CommonScript.Instance.ResetButtonClickPress();
		// Stamped before the purchase call, so it is written whatever the purchase does.
		PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
		PhoenixIAPSystem.Instance.PurchaseButton(PlayerManagment.TypeOfPurchase.RemoveAds,0);

	}

	public void CloseButton() {
		if(CommonScript.Instance.IsButtonClickEnable()) 
			return;
		
		CommonScript.Instance.SetButtonClickEnable();
		ButtonClickSound();
		PhoenixAdblockPanel.SetActive (false);
		CommonScript.Instance.ResetButtonClickPress();
		PlayerManagment.GameInterstitialTime = DateTime.Now.Ticks.ToString();
	}

	public void ButtonClickSound() {
		CommonScript.Instance.ButtonClickSound();
	}

}

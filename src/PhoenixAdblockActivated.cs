/*
 * Shows a pop-up confirming a timed ad-free period and again offers the one-off remove-ads
 * purchase. It builds its texts the same way as the ad-block offer pop-up. Unlike that pop-up,
 * RemoveAdsButton starts the purchase before hiding the panel, and neither handler writes
 * GameInterstitialTime.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class PhoenixAdblockActivated : MonoBehaviour {

	public static PhoenixAdblockActivated Instance = null;

	public GameObject PhoenixAdblockPanel;
	public Text OrToptext;
	public Text OrBottomtext;

	void Awake() {
		Instance = this;
	}

	public void ShowAdblockPopUp() {
		AlneZo.PhoenixIAPManager.Instatnce.GetPrices();
		if(PlayerManagment.RemoveAdsPrice == string.Empty) {
			PlayerManagment.RemoveAdsPrice = "$ 1.99";
		}
		if(PlayerManagment.AdblockTimeInSec == string.Empty) {
			PlayerManagment.AdblockTimeInSec = "7200";
		}
		// Hours come from AdblockTimeInSec, which falls back to "7200" above and so gives "2
		// hour."
		OrToptext.text = "#Adblock# Activated Successfully for " + GetRealTimeFromTotalSeconds(Convert.ToDouble(PlayerManagment.AdblockTimeInSec)) + " hour.";
		OrBottomtext.text = "You can buy once in #LIFETIME# for <b><color="
			+ PlayerManagment.PhoenixAdblockColor + ">" + PlayerManagment.RemoveAdsPrice + "</color></b>";
		PhoenixAdblockPanel.SetActive(true);
	}

	/// <summary>
	/// Truncates seconds to whole hours (3600 gives 1, 3599 gives 0) and returns 2 if
	/// TimeSpan.FromSeconds throws.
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
		PhoenixIAPSystem.Instance.PurchaseButton(PlayerManagment.TypeOfPurchase.RemoveAds,0);
		PhoenixAdblockPanel.SetActive (false);
		CommonScript.Instance.ResetButtonClickPress();
	}

	public void CloseButton() {
		if(CommonScript.Instance.IsButtonClickEnable()) 
			return;
		
		CommonScript.Instance.SetButtonClickEnable();
		ButtonClickSound();
		PhoenixAdblockPanel.SetActive (false);
		CommonScript.Instance.ResetButtonClickPress();
	}

	public void ButtonClickSound() {
		CommonScript.Instance.ButtonClickSound();
	}

}

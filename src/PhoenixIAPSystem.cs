// Phoenix IAP System

using UnityEngine;

/// <summary>
/// Phoenix IAP system.
/// </summary>
public class PhoenixIAPSystem : MonoBehaviour 
{
	/// <summary>
	/// Each Awake overwrites this field; PhoenixIAPManager calls back through it.
	/// </summary>
	public static PhoenixIAPSystem Instance;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Purchases the button.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="index">Index.</param>
	public void PurchaseButton(PlayerManagment.TypeOfPurchase type, int index)
	{
		if (!CommonScript.Instance.IsInternetConnected()) 
		{
			return;
		}

		// Stored before any checks, so ProcessPurchase can read the purchase type when the store
		// reports back.
		PlayerManagment.IAPCurrentTypeOfPurchase = type;

		if (type == PlayerManagment.TypeOfPurchase.RemoveAds)
		{
			string isAdsShowString = DatabaseScript.GetData (PhoenixDatabaseKey.DatabaseKey.KIsAdsShow);

			// ToUpper makes the comparison case-insensitive; a stored "false" means ads are
			// already removed, so a popup is shown and no store call is made.
			if (isAdsShowString.ToUpper () == "FALSE") 
			{
				CustomPopUpScript.CustomPopUpTitle = "Adblock";
				CustomPopUpScript.CustomPopUpMsg = "Adblock already activated.";
				CustomPopUpScript.CustomPopupButton = CustomPopUpScript.CustompopButtonType.OneButton;
				CustomPopUpScript.CustomPopUpButtonText0 = "  OK  ";
				CustomPopUpScript.CustomPopUpButtonClickEvent = string.Empty;

				CustomPopUpScript.Instance.CustomPopUp ();

				return;
			}

			// This key must match the one PhoenixIAPManager registered for the same platform.
			if (Application.platform == RuntimePlatform.Android) 
			{
				PlayerManagment.IAPPurchaseProductID = PlayerManagment.RemoveAdsAndroidPurchaseKey;
			} 
			else 
			{
				PlayerManagment.IAPPurchaseProductID = PlayerManagment.RemoveAdsiOSPurchaseKey;
			}
		}

		// For types other than RemoveAds, IAPPurchaseProductID keeps whatever value it already
		// held.
		AlneZo.PhoenixIAPManager.Instatnce.PurchaseItem ();
	}

	/// <summary>
	/// Restores the purchase.
	/// </summary>
	public void RestoreButton()
	{
		AlneZo.PhoenixIAPManager.Instatnce.RestorePurchases ();
	}

	/// <summary>
	/// Restores the purchase done.
	/// </summary>
	/// <param name="productArray">Product array.</param>
	public void RestorePurchaseDone(string productArray)
	{
		CustomPopUpScript.CustomPopUpTitle = string.Empty;
		CustomPopUpScript.CustomPopUpMsg = "Restore Successfully.";
		CustomPopUpScript.CustomPopupButton = CustomPopUpScript.CustompopButtonType.OneButton;
		CustomPopUpScript.CustomPopUpButtonText0 = "  OK  ";
		CustomPopUpScript.CustomPopUpButtonClickEvent = string.Empty;

		CustomPopUpScript.Instance.CustomPopUp ();

		if (productArray != string.Empty) 
		{
			// Splits the comma-joined IDs from RestorePurchases; for example, "A,B" on iPhone
			// calls RemoveAdsButtonDone(true) once if B is the iOS remove-ads key.
			string[] productPurchased = productArray.Split (new string[]{ "," }, System.StringSplitOptions.None);

			for (int i = 0; i < productPurchased.Length; i++) 
			{
				if (Application.platform == RuntimePlatform.Android) 
				{
					if (productPurchased [i] == PlayerManagment.RemoveAdsAndroidPurchaseKey) 
					{
						RemoveAdsButtonDone (true);
					}
				} 
				else 
				{
					if (productPurchased [i] == PlayerManagment.RemoveAdsiOSPurchaseKey) 
					{
						RemoveAdsButtonDone (true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes the ads button done.
	/// </summary>
	public void RemoveAdsButtonDone(bool isRestore)
	{
		// A restore passes true to skip this popup, because RestorePurchaseDone has already shown
		// its own.
		if (!isRestore) 
		{
			CustomPopUpScript.CustomPopUpTitle = string.Empty;
			CustomPopUpScript.CustomPopUpMsg = "Adblock activated.";
			CustomPopUpScript.CustomPopupButton = CustomPopUpScript.CustompopButtonType.OneButton;
			CustomPopUpScript.CustomPopUpButtonText0 = "  OK  ";
			CustomPopUpScript.CustomPopUpButtonClickEvent = string.Empty;

			CustomPopUpScript.Instance.CustomPopUp ();
		}

		// PurchaseButton reads this persisted "false" to refuse a repeat purchase.
		DatabaseScript.SetData (PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, "false", true);

		PlayerManagment.IsAdsShow = false;
		PlayerManagment.IsAdminAdsShow = false;

		AlneZo.PhoenixAds.Instance.RemoveAds();

		// Written after the ads are removed, on both a purchase and a restore.
		DatabaseScript.SetData (PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone, "true", true);
	}
}

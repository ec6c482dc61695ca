/*
 * Drives Unity Purchasing for one remove-ads product and reports results back to PhoenixIAPSystem.
 * Start registers the product for the current platform, and OnInitialized keeps the store
 * controller and extension provider in static fields that IsInitialized checks. PurchaseItem shows
 * the HUD and buys the product named by PlayerManagment.IAPPurchaseProductID, which the caller
 * must set first. ProcessPurchase grants the item through PhoenixIAPSystem.RemoveAdsButtonDone. On
 * Apple platforms, RestorePurchases hands a comma-separated list of restored store IDs to
 * PhoenixIAPSystem.RestorePurchaseDone. Whichever path ends a request hides the HUD that was shown
 * for it.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

namespace AlneZo
{
	public class PhoenixIAPManager : MonoBehaviour, IStoreListener
	{
		/// <summary>
		/// Set only by the first Awake while PlayerManagment.IsOneTimeIAP is false;
		/// PhoenixIAPSystem reaches the manager through this field.
		/// </summary>
		public static PhoenixIAPManager Instatnce;

		/// <summary>
		/// Static, so any instance sees the controller stored by OnInitialized; it stays null until
		/// initialization succeeds, which Start and IsInitialized test.
		/// </summary>
		private static IStoreController m_StoreController;          // The Unity Purchasing system.
		private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

		void Awake() 
		{
			// Once the flag is set, later copies of this object do not replace Instatnce and are
			// not kept across scene loads.
			if (!PlayerManagment.IsOneTimeIAP)
			{
				Instatnce = this;
				DontDestroyOnLoad (this.gameObject);
				PlayerManagment.IsOneTimeIAP = true;
			}
		}

		/// <summary>
		/// Purchases the item.
		/// </summary>
		public void PurchaseItem()
		{
			// When offline it returns before the HUD is shown, so nothing is left to hide.
			if (!CommonScript.Instance.IsInternetConnected()) 
			{
				return;
			}

			// The HUD stays up until BuyProductID fails at once or a purchase callback hides it.
			HudScript.Instance.HudActivated ();
			BuyProductID();
		}

		/// <summary>
		/// Initializes purchasing if the store controller is not set yet.
		/// </summary>
		void Start()
		{
			if (m_StoreController == null) 
			{ 
				InitializePurchasing();
			} 
		}

		/// <summary>
		/// Initializes the purchasing.
		/// </summary>
		public void InitializePurchasing() 
		{
			if (IsInitialized())
			{
				return;
			}

			var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

			// Android registers the Android key as Consumable and every other platform registers
			// the iOS key as NonConsumable; PhoenixIAPSystem sets IAPPurchaseProductID to the same
			// per-platform key, so BuyProductID's lookup matches.
			if (Application.platform == RuntimePlatform.Android) 
			{
				builder.AddProduct (PlayerManagment.RemoveAdsAndroidPurchaseKey, ProductType.Consumable);
			} 
			else 
			{
				builder.AddProduct (PlayerManagment.RemoveAdsiOSPurchaseKey, ProductType.NonConsumable);
			}

			// The result arrives later, in OnInitialized or OnInitializeFailed.
			UnityPurchasing.Initialize(this, builder);
		}

		/// <summary>
		/// Determines whether this instance is initialized.
		/// </summary>
		/// <returns><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</returns>
		private bool IsInitialized()
		{
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}

		/// <summary>
		/// Buys the product I.
		/// </summary>
		void BuyProductID() 
		{
			if (IsInitialized())
			{
				// WithID matches against the product ids registered in InitializePurchasing.
				Product product = m_StoreController.products.WithID(PlayerManagment.IAPPurchaseProductID);

				if (product != null && product.availableToPurchase)
				{
					// The outcome comes back through ProcessPurchase or OnPurchaseFailed, and both
					// hide the HUD.
					m_StoreController.InitiatePurchase(product);
				}
				else
				{
					// No store callback follows here, so the HUD must be hidden now.
					HudScript.Instance.HudDeactivated ();
				}
			}
			else
			{
				HudScript.Instance.HudDeactivated ();
			}
		}


		/// <summary>
		/// Restores the purchases.
		/// </summary>
		public void RestorePurchases() 
		{
			if (!CommonScript.Instance.IsInternetConnected()) 
			{
				return;
			}

			// Both early returns happen before the HUD is shown.
			if (!IsInitialized()) 
			{
				return;
			}

			// Only iPhone and macOS players restore; other platforms just hide the HUD.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) 
			{
				HudScript.Instance.HudActivated ();

				IAppleExtensions appleGameManager = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
				appleGameManager.RestoreTransactions((bool result) => {
					if (result)
					{
						string productArray = string.Empty;
						// count only marks the first match, so a comma goes before each later ID:
						// receipts for A and B give "A,B", and none gives an empty string.
						int count = 0;

						foreach (Product product in m_StoreController.products.all) 
						{
							if ((product.definition.type == ProductType.NonConsumable) && product.hasReceipt)
							{
								if (count == 0)
								{
									productArray = product.definition.storeSpecificId;
									count++;
								}
								else
								{
									productArray = productArray + "," + product.definition.storeSpecificId;
								}
							}
						}

						HudScript.Instance.HudDeactivated ();
						// An empty list still reaches RestorePurchaseDone, which then only shows
						// its popup.
						PhoenixIAPSystem.Instance.RestorePurchaseDone(productArray);
					}
					else
					{
						HudScript.Instance.HudDeactivated ();
					}
				});
			} 
			else 
			{
				HudScript.Instance.HudDeactivated ();
			}
		}

		/// <summary>
		/// Raises the initialized event.
		/// </summary>
		/// <param name="controller">Controller.</param>
		/// <param name="extensions">Extensions.</param>
		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			// From here IsInitialized returns true, and purchases and restores can proceed.
			m_StoreController = controller;
			m_StoreExtensionProvider = extensions;
		}

		/// <summary>
		/// Gets the prices.
		/// </summary>
		public void GetPrices()
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				// Stores the localized price into PlayerManagment.RemoveAdsPrice; it dereferences
				// m_StoreController, so initialization must have finished first.
				PlayerManagment.RemoveAdsPrice = m_StoreController.products.WithStoreSpecificID (PlayerManagment.RemoveAdsAndroidPurchaseKey).metadata.localizedPriceString;
			} 
			else 
			{
				PlayerManagment.RemoveAdsPrice = m_StoreController.products.WithStoreSpecificID (PlayerManagment.RemoveAdsiOSPurchaseKey).metadata.localizedPriceString;
			}
		}

		/// <summary>
		/// Raises the initialize failed event.
		/// </summary>
		/// <param name="error">Error.</param>
		public void OnInitializeFailed(InitializationFailureReason error)
		{
			HudScript.Instance.HudDeactivated ();
		}

		/// <summary>
		/// Raises the purchase event.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
		{
			HudScript.Instance.HudDeactivated ();

			// Ordinal comparison; the grant applies only to the product selected for this purchase
			// and only when the purchase type is RemoveAds.
			if (string.Equals(args.purchasedProduct.definition.id, PlayerManagment.IAPPurchaseProductID, StringComparison.Ordinal)) 
			{
				if (PlayerManagment.IAPCurrentTypeOfPurchase == PlayerManagment.TypeOfPurchase.RemoveAds)
				{
					PhoenixIAPSystem.Instance.RemoveAdsButtonDone (false);
				}
			}

			// Every purchase is reported as Complete, including ones that match no product here.
			return PurchaseProcessingResult.Complete;
		}

		/// <summary>
		/// Raises the purchase failed event.
		/// </summary>
		/// <param name="product">Product.</param>
		/// <param name="failureReason">Failure reason.</param>
		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
		{
			HudScript.Instance.HudDeactivated ();
		}
	}
}

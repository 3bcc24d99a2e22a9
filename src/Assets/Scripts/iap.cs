/*
 * Handles one yearly subscription product through Unity IAP, acting as the store listener.
 * Initialize builds the store configuration and starts UnityPurchasing with this object as the
 * callback target. OnInitialized keeps the controller, requests an Apple restore and checks each
 * product's subscription info, setting globals.bValidSubscription and the trial flag. Subscribe
 * starts a purchase once the controller exists. ProcessPurchase and OnPurchaseFailed report the
 * outcome to Terms as success or failure.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using TMPro;


public class iap : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Null until OnInitialized runs; Initialize only starts the store while it is still null.
	/// </summary>
	private IStoreController m_StoreController;
	private string sProductNameOld = "BREAKPROSUB";
	private string sProductName = "breakpro_year_subscription";
	public terms Terms;

	public void Initialize()
	{
		Debug.Log("IapInit enter");
		if (m_StoreController == null)
		{
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			// The canMakePayments result is only logged; the product is added either way.
			if (builder.Configure<IAppleConfiguration>().canMakePayments){
				Debug.Log("canMakePayments true");
			}
			else{
				Debug.Log("canMakePayments false");
			}

			builder.AddProduct(sProductName, ProductType.Subscription);
			UnityPurchasing.Initialize(this, builder);
		}
	}

	public bool Subscribe()
	{
		Debug.Log("Subscribe");
		if (m_StoreController == null)
		{
			Debug.Log("m_StoreController not initialized");
		}
		else{
			Debug.Log("m_StoreController properly initialized");
		}
		m_StoreController.InitiatePurchase(sProductName);
		return true;
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("IAP OnInitialized");
		m_StoreController = controller;
		// The restore result is only logged; subscription state comes from the loop below.
		extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) =>
		{
			if (result)
			{
				Debug.Log("Restoration succeed");
			}
			else
			{
				Debug.Log("Restoration failed");
			}
		});
		// Each product gets its own try block, so an exception while reading one product's info is
		// logged and the loop goes on.
		foreach (var item in controller.products.all)
		{
			SubscriptionManager subscriptionManager = new SubscriptionManager(item, "");

			try
			{
				Debug.Log("Info:"+subscriptionManager);
				var info = subscriptionManager.getSubscriptionInfo();
				// bValidSubscription is only ever set true here, so a true value from earlier is
				// kept. The trial flag is only updated for subscribed products.
				if (info.isSubscribed() == Result.True)
				{
					Debug.Log("isSubscribed: True");
					globals.bValidSubscription = true;
					if (info.isFreeTrial() == Result.True)
					{
						globals.bSubscriptionTrial = true;
					}
					else
					{
						globals.bSubscriptionTrial = false;
					}
				}
				else
				{
					Debug.Log("isSubscribed: False");
				}
			}
			catch (Exception e)
			{
				Debug.Log("getSubscriptionInfo failed:" + e);
			}
		}
		if (globals.bValidSubscription)
		{
			Debug.Log("Calling Terms.PurchaseSucceed");
			Terms.PurchaseSucceed("getSubscriptionInfo receipt found");
		}
		Debug.Log("IAP OnInitialized exit");
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed:" + error);
	}


	/// <summary>
	/// Reports the configured product's transaction ID from the controller rather than from e.
	/// Returning Complete tells the store the purchase is finished.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Debug.Log("ProcessPurchase");
		var product = m_StoreController.products.WithID(sProductName);
		Terms.PurchaseSucceed(product.transactionID);
		Debug.Log("Terms.PurchaseSucceed");
		Debug.Log("ProcessPurchase exit");
		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// After logging the reason, rechecks the item's receipt. If it shows a subscription, or one
	/// was already recorded, the failure is reported to Terms as success; otherwise PurchaseFailed
	/// is called.
	/// </summary>
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		Debug.Log("IAP OnPurchaseFailed");
		if (r == PurchaseFailureReason.PurchasingUnavailable)
			Debug.Log("OnPurchaseFailed: " + r + "\tThe system purchasing feature is unavailable.");
		if (r == PurchaseFailureReason.ExistingPurchasePending)
			Debug.Log("OnPurchaseFailed: " + r + "\tA purchase was already in progress when a new purchase was requested.");
		if (r == PurchaseFailureReason.ProductUnavailable)
			Debug.Log("OnPurchaseFailed: " + r + "\tThe product is not available to purchase on the store.");
		if (r == PurchaseFailureReason.SignatureInvalid)
			Debug.Log("OnPurchaseFailed: " + r + "\tSignature validation of the purchase's receipt failed.");
		if (r == PurchaseFailureReason.UserCancelled)
			Debug.Log("OnPurchaseFailed: " + r + "\tThe user opted to cancel rather than proceed with the purchase.");
		if (r == PurchaseFailureReason.PaymentDeclined)
			Debug.Log("OnPurchaseFailed: " + r + "\tThere was a problem with the payment.");
		if (r == PurchaseFailureReason.DuplicateTransaction)
			Debug.Log("OnPurchaseFailed: " + r + "\tA duplicate transaction error when the transaction has already been completed successfully.");
		if (r == PurchaseFailureReason.Unknown)
			Debug.Log("OnPurchaseFailed: " + r + "\tA catch-all for unrecognized purchase problems.");
		
		SubscriptionManager subscriptionManager = new SubscriptionManager(item, "");

		try
		{
			Debug.Log("Info:" + subscriptionManager);
			var info = subscriptionManager.getSubscriptionInfo();
			if (info.isSubscribed() == Result.True)
			{
				Debug.Log("isSubscribed: True");
				globals.bValidSubscription = true;
			}
			else
			{
				Debug.Log("isSubscribed: False");
			}
		}
		catch (Exception e)
		{
			Debug.Log("getSubscriptionInfo failed:" + e);
		}
		if (globals.bValidSubscription)
		{
			Terms.PurchaseSucceed("getSubscriptionInfo receipt found");
		}
		else
		{
			Terms.PurchaseFailed();
		}
	}
}

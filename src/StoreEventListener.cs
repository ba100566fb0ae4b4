/*
 * Subscribes to the Google in-app billing events while enabled and stays alive across scenes. Most
 * handlers only log what they receive. A successful purchase of the full version notifies the
 * static listeners, saves the pro flag, asks billing to consume the product and logs an analytics
 * event. Other results, including every failure, are only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using Analytics;

public class StoreEventListener : MonoBehaviour {

	/// <summary>
	/// Subscribers to this static event are called on a successful full-version purchase, before
	/// the pro flag is saved.
	/// </summary>
	public delegate void OnInAppSuccessDelegate();
	public static event OnInAppSuccessDelegate OnInAppSuccessListener;

	void Start(){
		// Keeping this object across scenes keeps its billing handlers attached after the scene
		// that created it unloads.
		DontDestroyOnLoad (gameObject);
	}

	void OnEnable()
	{
		// Listens to all the IAP events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		// Each subscription here has a matching removal in OnDisable. A handler added without its
		// removal would stay on the static event after this object is gone.
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable()
	{
		// Remove all the Listeners
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		// Removal mirrors the list in OnEnable one for one, so a disabled listener receives no
		// billing callbacks.
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		// The counts are read directly, so both lists must be non-null when the event fires.
		Debug.Log( string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		// Only this product id unlocks anything. Any other successful purchase is logged and
		// ignored.
		if(purchase.productId == Globals.FULL_VERSION_ID ){
			// A static event with no subscribers is null, so this check stops a
			// NullReferenceException when nothing is listening.
			if(OnInAppSuccessListener!=null){
				OnInAppSuccessListener();
			}
			// The flag is saved after the listeners run. A listener that reads KEY_IS_PRO_ACTIVE
			// during the callback still sees the old value.
			AP_Utilities.SetBool (Globals.KEY_IS_PRO_ACTIVE, true);
			// The result of consumption arrives later through consumePurchaseSucceededEvent or
			// consumePurchaseFailedEvent, and both of those handlers only log it.
			GoogleIAB.consumeProduct(Globals.FULL_VERSION_ID);

			// Logging inapp purchase successfull to flurry analytics
			IAnalytics instance = Flurry.Instance;
			// One analytics event is logged for each successful full-version purchase.
			instance.LogEvent("In app purchase successfull");
		} 
	}
	
	
	void purchaseFailedEvent( string error, int response )
	{
		// The error text and response code go only to the log, so the game itself shows nothing
		// when a purchase fails.
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

}

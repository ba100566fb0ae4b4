// Stand-in for the Prime31 Google Play billing plug-in. It answers unpaid: nothing in the program
// raises a purchase. Only a test's own call to GoogleIABManager.RaisePurchaseSucceeded does.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public class GooglePurchase {
		public string productId;
		public override string ToString() { return "<GooglePurchase> productId: " + productId; }
	}

	public class GoogleSkuInfo { }

	public static class GoogleIABManager {
		internal static List<GooglePurchase> _owned = new List<GooglePurchase>();

		/// <summary>
		/// Only the purchase-succeeded event and the two consume events are ever raised here; the
		/// billing, inventory, verification and purchase-failed events never fire, unlike the
		/// plug-in, which raises them as the store answers.
		/// </summary>
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		/// <summary>For tests only: the store reports a purchase as paid.</summary>
		public static void RaisePurchaseSucceeded(GooglePurchase purchase) {
			_owned.Add(purchase);
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
		}

		internal static void Consume(string productId) {
			GooglePurchase purchase = _owned.Find(p => p.productId == productId);
			if (purchase == null) {
				if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent("Item not owned: " + productId);
			} else {
				_owned.Remove(purchase);
				if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
			}
		}
	}

	public static class GoogleIAB {
		public static void consumeProduct(string sku) { GoogleIABManager.Consume(sku); }
	}

	public static class Utils {
		public static void logObject(object obj) {
			IEnumerable items = obj as IEnumerable;
			if (items == null) {
				Debug.Log(obj);
				return;
			}
			foreach (object item in items) Debug.Log(item);
		}
	}
}

// Stand-in for Prime31's Google Play billing plug-in, a billing service that isn't rebuilt here.
// It answers unpaid: a purchase is logged as refused and reports nothing. Only a test's own call
// to payNextPurchase makes it report the next purchase as paid.
using System;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;

		internal static void purchaseSucceeded (GooglePurchase purchase) => purchaseSucceededEvent?.Invoke (purchase);
	}

	public static class GoogleIAB
	{
		static bool paid;

		public static void payNextPurchase () => paid = true;

		public static void purchaseProduct (string sku)
		{
			if (!paid) {
				Debug.Log ("Google Play billing: purchase of " + sku + " refused, unpaid");
				return;
			}
			paid = false;
			GoogleIABManager.purchaseSucceeded (new GooglePurchase { productId = sku });
		}
	}
}

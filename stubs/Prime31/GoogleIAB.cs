// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager): billing is supported, the
// inventory comes from catalog.txt beside this file, and every purchase answers unpaid (purchaseFailedEvent).
// Only a test's own call to SetPurchasesPaidForTest(true) makes purchases succeed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId, title, description, price, priceCurrencyCode;
		public long priceAmountMicros;
	}

	public class GooglePurchase
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
		}
		internal static void Purchased(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
		internal static void PurchaseFailed(string message, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(message, response); }
		internal static void Consumed(GooglePurchase purchase) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
	}

	public static class GoogleIAB
	{
		const int BillingResponseUserCanceled = 1;
		static bool sPaid;
		static readonly List<GooglePurchase> sOwned = new List<GooglePurchase>();

		/// <summary>Tests only: whether the store takes the payment for the next purchases.</summary>
		public static void SetPurchasesPaidForTest(bool paid) { sPaid = paid; }

		static IEnumerable<GoogleSkuInfo> Catalog()
		{
			foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Prime31", "catalog.txt")))
			{
				var f = line.Split('|');
				if (line.StartsWith("#")) continue;
				long micros = long.Parse(f[3]);
				yield return new GoogleSkuInfo { productId = f[0], title = f[1], description = f[2], priceAmountMicros = micros,
					priceCurrencyCode = f[4], price = f[4] + " " + (micros / 1000000f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) };
			}
		}

		public static void init(string publicKey) { Engine.Later(GoogleIABManager.BillingSupported); }

		public static void queryInventory(string[] skus)
		{
			var found = Catalog().Where(s => skus.Contains(s.productId)).ToList();
			var owned = sOwned.Where(p => skus.Contains(p.productId)).ToList();
			Engine.Later(() => GoogleIABManager.InventoryQueried(owned, found));
		}

		public static void purchaseProduct(string sku)
		{
			if (!sPaid)
			{
				Engine.Later(() => GoogleIABManager.PurchaseFailed("User canceled: payment not made", BillingResponseUserCanceled));
				return;
			}
			var purchase = new GooglePurchase { productId = sku };
			sOwned.Add(purchase);
			Engine.Later(() => GoogleIABManager.Purchased(purchase));
		}

		public static void consumeProduct(string sku)
		{
			var purchase = sOwned.FirstOrDefault(p => p.productId == sku);
			sOwned.Remove(purchase);
			Engine.Later(() => GoogleIABManager.Consumed(purchase));
		}
	}
}

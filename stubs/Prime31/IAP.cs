// Stand-in for the billing plug-in (Prime31 in-app billing, Google Play): a store that answers UNPAID, on a later frame.
// A purchase fails, a restore restores nothing, nothing is owned; only a test's own call to IAP.StandIn changes that.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct
{
	public string productId;
	public string title;

	public override string ToString()
	{
		return "IAPProduct " + productId + " (" + title + ")";
	}
}

public static class IAP
{
	public static void init(string androidPublicKey)
	{
		StandIn.Inits.Add(androidPublicKey);
		Debug.Log("[IAP stand-in] init");
		// The inventory query answers after init with what is owned when it answers.
		IAPStandInAnswers.Later(delegate {
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			List<GoogleSkuInfo> skus = new List<GoogleSkuInfo>();
			foreach(string id in StandIn.owned)
			{
				purchases.Add(new GooglePurchase { productId = id });
				skus.Add(new GoogleSkuInfo());
			}
			Debug.Log("[IAP stand-in] inventory: " + purchases.Count + " owned");
			GoogleIABManager.answerQueryInventory(purchases, skus);
		});
	}

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		string[] ids = androidSkus != null ? (string[])androidSkus.Clone() : new string[0];
		Debug.Log("[IAP stand-in] requestProductData: " + string.Join(", ", ids));
		IAPStandInAnswers.Later(delegate {
			List<IAPProduct> products = new List<IAPProduct>();
			foreach(string id in ids)
			{
				// The stand-in knows no store titles: a product is named by its id.
				products.Add(new IAPProduct { productId = id, title = id });
			}
			completionHandler(products);
		});
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		bool allowed = StandIn.nextPurchaseAllowed;
		StandIn.nextPurchaseAllowed = false;
		Debug.Log("[IAP stand-in] purchase asked: " + productId + (allowed ? " (allowed by the test)" : " (unpaid)"));
		IAPStandInAnswers.Later(delegate {
			if(allowed)
			{
				StandIn.Own(productId);
				completionHandler(true, null);
			}
			else
			{
				completionHandler(false, "purchase not paid");
			}
		});
	}

	public static void restoreCompletedTransactions(Action<string> completionHandler)
	{
		Debug.Log("[IAP stand-in] restore asked");
		IAPStandInAnswers.Later(delegate {
			// One answer per owned product; none when nothing is owned.
			foreach(string id in new List<string>(StandIn.owned))
			{
				completionHandler(id);
			}
		});
	}

	/// <summary>
	/// The stand-in's own API, for tests only.
	/// </summary>
	public static class StandIn
	{
		public static readonly List<string> Inits = new List<string>();

		internal static readonly List<string> owned = new List<string>();
		internal static bool nextPurchaseAllowed;

		/// <summary>The store counts this product as bought: inventory and restore answer it.</summary>
		public static void Own(string productId)
		{
			if(!owned.Contains(productId))
			{
				owned.Add(productId);
			}
		}

		/// <summary>The next purchase asked succeeds (and the product becomes owned).</summary>
		public static void AllowNextPurchase()
		{
			nextPurchaseAllowed = true;
		}
	}
}

/// <summary>
/// Delivers the store's answers from Update, at the earliest on the frame after the one they were asked in.
/// </summary>
internal class IAPStandInAnswers : MonoBehaviour
{
	private static IAPStandInAnswers current;
	private readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
	private int framesEnded;

	internal static void Later(Action answer)
	{
		if(current == null)
		{
			GameObject go = new GameObject("IAP stand-in answers");
			DontDestroyOnLoad(go);
			current = go.AddComponent<IAPStandInAnswers>();
		}
		current.pending.Add(new KeyValuePair<int, Action>(current.framesEnded, answer));
	}

	void Update()
	{
		while(pending.Count > 0 && pending[0].Key < framesEnded)
		{
			Action answer = pending[0].Value;
			pending.RemoveAt(0);
			answer();
		}
	}

	void LateUpdate()
	{
		framesEnded++;
	}
}

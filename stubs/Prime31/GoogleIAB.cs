// Stand-in for the billing plug-in's Google Play parts (Prime31 GoogleIABManager, GooglePurchase, GoogleSkuInfo).
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	internal static void answerQueryInventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if(queryInventorySucceededEvent != null)
		{
			queryInventorySucceededEvent(purchases, skus);
		}
	}
}

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
}

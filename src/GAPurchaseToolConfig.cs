/*
 * Asset that indexes its purchase rows by purchase id on enable; GetPurchaseConfig returns the
 * row, or null for an unknown id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GAPurchaseToolConfig : ScriptableObject 
{
	public List<GAPurchaseConfig> purchaseConfig;
	private Dictionary<string,GAPurchaseConfig> purchaseDictionary = new Dictionary<string, GAPurchaseConfig>();
	
	void OnEnable()
	{
		ConfigurePurchases();
	}
	
	private void ConfigurePurchases()
	{
		if(purchaseConfig != null && purchaseConfig.Count >0)
		{
			for(int i = 0;i<purchaseConfig.Count;i++)
			{
				// A row without an item id uses its purchase id as item id; this writes into the
				// row object itself, so the list entry changes too.
				if(purchaseConfig[i].itemId == null || purchaseConfig[i].itemId == string.Empty) 
				{
					purchaseConfig[i].itemId = purchaseConfig[i].purchaseId;
				}
				purchaseDictionary.Add(purchaseConfig[i].purchaseId,purchaseConfig[i]);
			}
		}
	}
	
	public GAPurchaseConfig GetPurchaseConfig(string purchaseId)
	{
		GAPurchaseConfig config = null;
		if(purchaseDictionary.TryGetValue(purchaseId,out config))
		{
			return config;
		}
		else
		{
			return null;
		}
	}
	
}

/*
 * Asset that turns its serialized purchase rows into a lookup from purchase id to Adjust tier when
 * it is enabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AdjustPurchaseEventsConfig : ScriptableObject
{
	public string id;
	public List<AdjustPurchaseConfig> purchaseConfig;
	private Dictionary<string,PurchaseEvent> purchaseEventsDictionary = new Dictionary<string, PurchaseEvent>();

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
				// Dictionary.Add throws on a repeated purchase id, and also on a null one.
				purchaseEventsDictionary.Add(purchaseConfig[i].purchaseId, purchaseConfig[i].purchaseEvent);
			}
		}
	}

	public PurchaseEvent GetPurchaseEvent(string purchaseId)
	{
		PurchaseEvent purchaseEvent = PurchaseEvent.NONE;
		// Ids not in the list give NONE.
		if(purchaseEventsDictionary.TryGetValue(purchaseId,out purchaseEvent))
		{
			return purchaseEvent;
		}
		else
		{
			return PurchaseEvent.NONE;
		}
	}

}

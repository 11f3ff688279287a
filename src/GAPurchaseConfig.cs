/*
 * One row tying a store purchase id to the item id and item kind reported for it.
 */
using System;
using UnityEngine;

[Serializable]
public class GAPurchaseConfig 
{
	public string purchaseId;
	public string itemId;
	public GAItemType itemType;
	
}

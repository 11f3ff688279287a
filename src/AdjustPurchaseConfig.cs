/*
 * One inspector row pairing a store purchase id with its Adjust tier.
 */
using System;

[System.Serializable]
public class AdjustPurchaseConfig
{
	public string purchaseId;
	public PurchaseEvent purchaseEvent;
}

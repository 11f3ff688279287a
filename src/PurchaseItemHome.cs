/*
 * Adds nothing to LockedButton, so it behaves exactly like its base.
 */
using UnityEngine;

public class PurchaseItemHome : LockedButton
{
}

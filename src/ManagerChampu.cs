/*
 * Drag item with no behaviour beyond the inherited UIDragDropItem.
 */
using UnityEngine;

public class ManagerChampu : UIDragDropItem
{

}

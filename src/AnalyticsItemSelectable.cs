using UnityEngine;

/// <summary>
/// Reports each selection of its item (a draggable tool) to the analytics log, named after its GameObject.
/// </summary>
public class AnalyticsItemSelectable : MonoBehaviour {

	public void selectItem () {
		AnalyticsManager_old.GetInstance().eventSelectItem(gameObject.name);
	}
}

using UnityEngine;

/// <summary>
/// Reports a selection to the analytics log only when it moves to another item than the last one reported by any
/// checker, so picking the same tool again is not counted twice.
/// </summary>
public class AnalyticsExcluyentChecker : MonoBehaviour {

	private static GameObject lastItemReported;

	public void selectItem () {
		if (lastItemReported != gameObject) {
			lastItemReported = gameObject;
			AnalyticsManager_old.GetInstance().eventSelectItem(gameObject.name);
		}
	}
}

/*
 * Records only the first press made while enabled, in a private flag.
 */
using UnityEngine;

public class AnalyticsStartSession : MonoBehaviour {

	private bool sent = false;

	void OnPress(bool isPressed) {
		if (enabled && !sent) {
			sent = true;
		}
	}
}

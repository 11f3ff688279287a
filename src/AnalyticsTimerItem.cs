/*
 * Times an item while active, adding frame time each Update and noting which listed limit the
 * whole elapsed seconds last matched; disabling ends it.
 */
using UnityEngine;

public class AnalyticsTimerItem : MonoBehaviour {
	
	public int[] timeLimits;
	public string itemName;
	[HideInInspector]
	public bool timerActive;
	private float timePassed;
	private int actualLimit;
	
	void Start () {
		timePassed = 0;
	}
	
	void Update () {
		if (timerActive) {
			timePassed += Time.deltaTime;
			checkLimits();
		}
	}
	
	void OnDisable () {
		endTimer();
	}
	
	private void checkLimits () {
		foreach (int limit in timeLimits) {
			// Truncation means a limit of 5 matches every frame from 5.0 to just under 6.0
			// seconds.
			if ((int)timePassed == limit) {
				actualLimit = limit;
			}
		}
	}
	
	public void initTimer (string newItemName) {
		if (timerActive) {
			endTimer();
		}
		itemName = newItemName;
		initTimer();
	}
	
	public void initTimer () {
		if (!timerActive) {
			Debug.Log("init_timer_"+gameObject.name);
			timePassed = 0;
			actualLimit = -1;
			timerActive = true;
		}
	}
	
	public void endTimer () {
		if (itemName!=null && timerActive) {
			Debug.Log("end_timer_"+gameObject.name);
			timerActive = false;
		}
	}
}

using UnityEngine;

public class UIRootScene0 : UIManager {

	// Use this for initialization
	void Start () {
		startedScene ();
	}

	/// <summary>
	/// Runs on every enable, so analytics, ads and payments are started again each time this object
	/// is re-enabled.
	/// </summary>
	void OnEnable() {
		AnalyticsManager_old.GetInstance ().flurryEventOpenApp ();
		AnalyticsManager.GetInstance().TrackStartApp();
        SingletonGameObject<ManagerAdvertisements>.Instance.init();
        SingletonGameObject<ManagerPayment>.Instance.initPayments();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

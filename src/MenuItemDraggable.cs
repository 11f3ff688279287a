/*
 * Makes a menu item draggable onto the baby. On drag start the item is detached under the UI root
 * and given physics, and the baby colliders that item is meant to touch are switched on. On
 * release it is put back under its original parent at its original local position, and those
 * colliders are switched off again. Awake caches the parent, the position and the scene lookups
 * both handlers rely on. Any analytics components on the item are told when it is picked up.
 */
using UnityEngine;

public class MenuItemDraggable : UIDragDropItem {
	private Vector3 itemOriginalPosition;
	private GameObject uiRoot;
	private Transform itemParent;
	private Rigidbody rigidBody;
	[HideInInspector]
	public BoxCollider boxCollider;
	private ManagerBebe managerBebe;
	private AnalyticsTimerItem analyticsTI;
	private AnalyticsItemSelectable analyticsIS;
	private AnalyticsExcluyentChecker analyticsEC;
	
	public ManagerPanal panal;
	private void Awake(){
		// These lookups need an object named "UI Root" and a "bebe"-tagged object with a
		// "nino_negro" child to exist when this item wakes.
		uiRoot = GameObject.Find("UI Root");
		managerBebe = GameObject.FindWithTag("bebe").transform.FindChild("nino_negro").GetComponent<ManagerBebe>();
		itemParent = this.transform.parent;
		// Saved once, so every release snaps the item back to the same slot however many times it
		// is dragged.
		itemOriginalPosition = this.transform.localPosition;
		rigidBody = this.gameObject.GetComponent<Rigidbody>();
		boxCollider = this.gameObject.GetComponent<BoxCollider>();
		this.rigidbody.isKinematic = true;
		analyticsIS = this.gameObject.GetComponent<AnalyticsItemSelectable>();
		analyticsEC = this.gameObject.GetComponent<AnalyticsExcluyentChecker>();
	}
	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
		
		this.transform.parent = uiRoot.transform;
		// Made non-kinematic only while dragging so it can raise collisions against the baby's
		// colliders; release makes it kinematic again.
		rigidBody.isKinematic=false;
		boxCollider.enabled=true;
		
		Debug.Log(this.transform.name==this.transform.name);
		
		// Each item name enables only the baby colliders it acts on. OnDragDropRelease disables
		// the same names, so a new item needs matching branches in both methods.
		if(this.transform.name=="1_toalla"){			
			managerBebe.setBoolActiveCollider("agua",true);
			managerBebe.setBoolActiveCollider("suciedad",true);
			managerBebe.setBoolActiveCollider("jabon",true);
		}else if(this.transform.name=="2_esponja_pez"){
			managerBebe.setBoolActiveCollider("zonaJabonosa",true);
			managerBebe.setBoolActiveCollider("suciedad",true);
		}else if(this.transform.name=="2_ducha_padre"){
			managerBebe.setBoolActiveCollider("suciedad",true);
			managerBebe.setBoolActiveCollider("agua",true);
			managerBebe.setBoolActiveCollider("jabon",true);
		}
		else if(this.transform.name == "1_panal"){
			// A nappy reacts on pickup only while Dirty; a clean one just drags.
			if(panal.actualStatus == ManagerPanal.statusPanalBebe.Dirty){
				panal.tapOrDragPanal();
			}
		}
		else if(this.transform.name != "3_esponja_estrella"){
			if(this.transform.name == "1_chupete")
				managerBebe.setBoolActiveCollider("boca_nino",true);
		}
		// The exclusive checker is used only when there is no AnalyticsItemSelectable, so at most
		// one of them records the pickup.
		if(analyticsEC != null && analyticsIS == null){
			analyticsEC.selectItem();
		}
		if(analyticsIS != null){
			analyticsIS.selectItem();
		}
	}
	protected override void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);
		// The parent is restored before the position because itemOriginalPosition is local to that
		// parent.
		this.transform.parent = itemParent;
		this.transform.localPosition = itemOriginalPosition;
		rigidBody.isKinematic=true;
		if(this.transform.name=="1_toalla"){
			managerBebe.setBoolActiveCollider("agua",false);
			managerBebe.setBoolActiveCollider("suciedad",false);
			managerBebe.setBoolActiveCollider("jabon",false);
		}else if(this.transform.name=="2_esponja_pez"){
			managerBebe.setBoolActiveCollider("zonaJabonosa",false);
			managerBebe.setBoolActiveCollider("suciedad",false);
		}else if(this.transform.name=="2_ducha_padre"){
			managerBebe.setBoolActiveCollider("suciedad",false);
			managerBebe.setBoolActiveCollider("agua",false);
			managerBebe.setBoolActiveCollider("jabon",false);
		}else if(this.transform.name == "1_panal"){
		}else if(this.transform.name == "3_esponja_estrella"){
		}else if(this.transform.name == "1_chupete"){
			managerBebe.setBoolActiveCollider("boca_nino",false);
		}else if (this.transform.name == "3_peine") {
		}
	}
	/// <summary>
	/// Ends a drag from outside the drag system. Because OnDragDropRelease is virtual, a subclass
	/// such as TalcoDraggable runs its own release steps here too.
	/// </summary>
	public void forceOnDragRelease(GameObject surface){
		OnDragDropRelease (surface);
	}
}

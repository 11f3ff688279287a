/*
 * Turns free dragging of a scroll view into page steps of 1500 units. On drag start it asks the UI
 * root to leave any zoom and records the dragged item's position. On drag end, a horizontal move
 * of at least 100 units springs the view to the next or previous page; a shorter move springs it
 * back to the current page. The new 1-based page is then sent to the UI root and to the slides
 * indicator.
 */
using UnityEngine;

public class UIScrollDragPageable : UIDragScrollView {

	Transform mostrador;
	
	/// <summary>
	/// These are static, so every instance shares the settled position, page width and page number,
	/// and each Start resets them.
	/// </summary>
	static Vector3 initPosition;
	Vector3 initPositionObject;
	Vector3 newPosition;

	static float width; //Tamaño de cada página
	
	int pages = 0;
	static int currentPage;

	GameObject slides;
	
	float posClippingX;

	GameObject uiRoot;

	SpringPosition sp;


	// Use this for initialization
	void Start () {
		mostrador = scrollView.transform;
		pages = scrollView.pages;
		width = 1500;
		currentPage = 1;
		uiRoot = GameObject.Find("UI Root");
		slides = GameObject.Find("slides");

		//Se aumenta el clippingRegion para poder situarlo dentro de la capa
		Vector4 baseClip = mostrador.GetComponent<UIPanel>().baseClipRegion;
		// z is the width of NGUI's clip region.
		baseClip.z += 4000;

		mostrador.GetComponent<UIPanel>().baseClipRegion = baseClip;

		initPosition = mostrador.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDragStart(){
		if(uiRoot.GetComponent<UIRootScene2>() != null)
			uiRoot.SendMessage ("startDropScroll");

		initPositionObject = gameObject.transform.localPosition;
	}
	
	void OnDragEnd(){
		
		newPosition = mostrador.transform.localPosition;
		bool changePage = false;
		// Only drags that leave the item's local y unchanged, compared as integers, count as page
		// swipes.
		if((int)gameObject.transform.localPosition.y == (int)initPositionObject.y){

			Vector3 pos = mostrador.transform.localPosition;

			// Example: settled at x 0 on page 1 of 2, ending at -150 gives -50 ≤ 0, so the view
			// springs to -1500 and page 2 becomes current. Ending at -60 springs back to 0.
			if(newPosition.x+100 <= initPosition.x && currentPage < pages){
			
				mostrador.GetComponent<UIPanel>().RebuildAllDrawCalls();

				pos.x = initPosition.x - width;
				// The target becomes the settled position that the next drag is compared against.
				initPosition = pos;

				SpringPosition.Begin(mostrador.gameObject, pos , 15);


				currentPage++;
				// currentSceneMami counts from 0, and UIRootScene2.ajustarPosicionConFlechas reads
				// it to restore the strip.
				UIManager.currentSceneMami = currentPage-1;
				changePage = true;

			}else if(newPosition.x-100 >= initPosition.x && currentPage > 1){

				mostrador.GetComponent<UIPanel>().RebuildAllDrawCalls();

				pos.x = initPosition.x + width;
				initPosition = pos;

				SpringPosition.Begin(mostrador.gameObject, pos , 15);
				
				currentPage--;
				UIManager.currentSceneMami = currentPage-1;
				changePage = true;

			}else{
				SpringPosition.Begin(mostrador.gameObject, initPosition , 15);
			}
		}

		if(changePage){
			uiRoot.SendMessage("getCurrentPage", currentPage);
			slides.SendMessage("changeSlide", currentPage);
		}
	
	}


}

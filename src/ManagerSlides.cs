using UnityEngine;

/// <summary>
/// The page marks of a paged scene ("slides"): one child per page, in order. The mark of the current page
/// is shown and the others hidden. Pages count from 1.
/// </summary>
public class ManagerSlides : MonoBehaviour {

	public void changeSlide(int page){
		for(int i = 0; i < transform.childCount; i++){
			transform.GetChild(i).gameObject.SetActive(i == page - 1);
		}
	}
}

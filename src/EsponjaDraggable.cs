/*
 * Menu drag item that shrinks its box collider while dragged and restores the original size on
 * release.
 */
using UnityEngine;

public class EsponjaDraggable : MenuItemDraggable
{
    private BoxCollider esponjaBC;
    Vector3 tamBCOriginal;
    Vector3 tamBCDragging;

    // Use this for initialization
    protected override void Start()
    {
		esponjaBC = gameObject.GetComponent<BoxCollider>();
        tamBCOriginal = new Vector3(esponjaBC.size.x, esponjaBC.size.y, esponjaBC.size.z);
        // The dragging size is one fifth of the original in x and y, with z left at 0; an original
        // of 100×50×10 becomes 20×10×0.
        tamBCDragging = Vector3.zero;
        tamBCDragging.x = esponjaBC.size.x / 5;
        tamBCDragging.y = esponjaBC.size.y / 5;
        base.Start();
    }

    protected override void OnDragDropStart()
    {
        esponjaBC.size = tamBCDragging;
        base.OnDragDropStart();
    }
	
	protected override void OnDragDropRelease(GameObject surface){
		esponjaBC.size = tamBCOriginal;
		base.OnDragDropRelease(surface);
	}
	
}

/*
 * When chupete hits this collider, its collider and sprite are disabled, the darChupete trigger
 * fires, and 6.3 seconds later ManagerBebe restores it.
 */
using UnityEngine;

public class ManagerBoca : MonoBehaviour
{
     
    private Animator animatorBebe;
    public GameObject bebe;

    void Start()
    {
        animatorBebe = bebe.GetComponent<Animator>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("chupete"))
        {
            GameObject chupete = collision.collider.gameObject;
            chupete.GetComponent<BoxCollider>().enabled = false;
            chupete.GetComponent<UI2DSprite>().enabled = false;
            animatorBebe.SetTrigger("darChupete");
			// Invoke calls showChupete by name, so renaming that method breaks the restore.
			Invoke("showChupete", 6.3f);
        }
    }

    private void showChupete()
    {
        bebe.GetComponent<ManagerBebe>().darChupeteFalse();
    }

}

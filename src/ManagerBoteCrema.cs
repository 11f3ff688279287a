/*
 * When an object tagged crema stops touching this collider, its ManagerCrema.showCrema is called;
 * other tags are ignored.
 */
using UnityEngine;

public class ManagerBoteCrema : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnCollisionExit(Collision collision)
    {
        string tag = collision.gameObject.tag;
        switch (tag)
        {
            case "crema":
                ManagerCrema managerCrema = collision.gameObject.GetComponent<ManagerCrema>();
                managerCrema.showCrema();
                break;
        }
    }
}

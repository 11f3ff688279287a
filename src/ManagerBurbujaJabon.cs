/*
 * cleanJabon removes this whole game object, not only its sprite.
 */
using UnityEngine;

public class ManagerBurbujaJabon : MonoBehaviour
{
    private UI2DSprite jabonSprite;
    void Start()
    {

    }

    public void cleanJabon()
    {
        Destroy(gameObject);
    }
}

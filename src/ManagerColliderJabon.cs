using UnityEngine;

public class ManagerColliderJabon : MonoBehaviour
{
    private float time;

    public int maxBurbujas;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // About once per second the oldest bubble is removed if more than maxBurbujas remain, so a
        // burst trims one bubble per second.
        if (time > 1)
        {
            limpiarJabon();
        }
    }

    private void limpiarJabon()
    {
        time = 0;
        if (transform.childCount > maxBurbujas)
        {
            Destroy(transform.GetChild(0).gameObject);
        }
    }
}

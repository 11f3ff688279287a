/*
 * mojar shows the sprite at full alpha, and each cleanAgua call fades it by 0.25 until it drops
 * below 0.25 and is hidden.
 */
using UnityEngine;

public class ManagerAgua : MonoBehaviour
{

    private UI2DSprite aguaSprite;
    private bool isShowing;
    // Use this for initialization
    void Awake()
    {
        isShowing = false;
        aguaSprite = gameObject.GetComponent<UI2DSprite>();
    }

    public void mojar()
    {
        if (!isShowing)
        {
            aguaSprite.alpha = 1f;
            isShowing = true;
        }
    }

    public void cleanAgua()
    {
        if (isShowing)
        {
            float currentAlpha = aguaSprite.alpha;
            aguaSprite.alpha = currentAlpha - (0.25f);
            // From alpha 1, four calls give 0.75, 0.5, 0.25, then 0, which clears isShowing so
            // mojar can show it again.
            if (aguaSprite.alpha < 0.25f)
            {
                aguaSprite.alpha = 0;
                isShowing = false;
            }
        }
    }
}

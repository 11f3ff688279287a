/*
 * Drives the Animator on this object. When no random animation is running and isDressUp is false,
 * it picks a random animation number after idle time builds up and sets exitFromIdle for one
 * second. Its public methods clear animator flags, restore chupete, report the end of feeding to
 * ManagerBiberon, read or set bebeMeado and switch colliders by tag.
 */
using UnityEngine;

public class ManagerBebe : MonoBehaviour
{

	private float timeAfterRandomAnimation;
	private Animator bebeAnimator;
	private bool randomAnimPlaying;
    private UIRootScene4 rootScene;
    public ManagerPanal mPanal;
	
	void Start () {
		bebeAnimator = gameObject.GetComponent<Animator>();
		randomAnimPlaying = false;
        rootScene = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
	}

    void Update()
    {
        if (!randomAnimPlaying)
        {
            if (!bebeAnimator.GetBool("isDressUp"))
            {
                timeAfterRandomAnimation += Time.deltaTime;
                // The cast truncates, so the timer must reach 6 seconds: 5.9 gives 5, which is not
                // over 5.
                if ((int)timeAfterRandomAnimation > 5)
                {
                    timeAfterRandomAnimation = 0;
                    int valor = nextStatusBabe();
                    // Set here and cleared only by randomAnimationFinished, so no new pick happens
                    // until that method is called.
                    randomAnimPlaying = true;
                    bebeAnimator.SetBool("exitFromIdle", true);
					// While mPanal is open, the chosen value is replaced by 0 after nextStatusBabe
					// has run.
					if (mPanal.isPanalOpen) {
						valor = 0;
					}
                    bebeAnimator.SetInteger("numAleatorio", valor);
				
                    // Invoke calls setExitFromIdleFalse by name one second later, so renaming that
                    // method stops the reset.
                    Invoke("setExitFromIdleFalse", 1);
                }
            }
        }
    }

    /// <summary>
    /// Random.Range excludes its upper bound, so this returns 0 to 3. A 2 is kept only when
    /// currentScrollPage isn't 2 and layer 0 is in bebe_idle or bebe_idle2; otherwise it recurses
    /// for a fresh pick, so in those cases the result is 0, 1 or 3.
    /// </summary>
    private int nextStatusBabe()
    {
        int nextStatus = Random.Range(0, 4);
        if (nextStatus == 2)
        {
            if (rootScene.currentScrollPage == 2 || (!bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("bebe_idle") &&
															!bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("bebe_idle2")))
            {
                nextStatus = nextStatusBabe();
            }
        }
        return nextStatus;
    }

    private void addPipi()
    {
        GameObject panal = GameObject.FindWithTag("panal");
        GameObject pipiAdded = GameObject.FindWithTag("pipi");
        // The pipi prefab is added only when no object tagged pipi exists, so repeated calls don't
        // stack it. The panal collider is enabled and its status set to Dirty in that same step,
        // while bebeMeado is set either way.
        if (pipiAdded == null)
        {
            GameObject pipi = Resources.Load("Prefabs/pipi") as GameObject;
            pipi = NGUITools.AddChild(panal.transform.FindChild("panal").gameObject, pipi);
            pipi.transform.localPosition = new Vector3(0, -60, 0);
            panal.GetComponent<BoxCollider>().enabled = true;
            panal.GetComponent<ManagerPanal>().actualStatus = ManagerPanal.statusPanalBebe.Dirty;
        }
        bebeAnimator.SetBool("bebeMeado", true);
    }

    private void setExitFromIdleFalse()
    {
        bebeAnimator.SetBool("exitFromIdle", false);
    }

    public void randomAnimationFinished()
    {
        randomAnimPlaying = false;
    }

    private void randomAnimationStarted()
    {
        randomAnimPlaying = true;
    }

    public void darChupeteFalse()
    {
        Debug.Log("darChupeteFalse");
        // Re-enables the collider and sprite that ManagerBoca disabled when chupete hit the boca
        // collider.
        GameObject chupete = GameObject.FindGameObjectWithTag("chupete");
        chupete.GetComponent<BoxCollider>().enabled = true;
        chupete.GetComponent<UI2DSprite>().enabled = true;
        bebeAnimator.SetBool("darChupete", false);
    }

    public void biberonAnimationFinished()
    {
        ManagerBiberon managerBiberon = GameObject.FindGameObjectWithTag("biberon").GetComponent<ManagerBiberon>();
        // Passes meado as the next animation, and biberonFinished changes it to bebe_sonrie when
        // bebeMeado is set or the panal is Removed.
        managerBiberon.biberonFinished("meado");
    }

    public void bebeSonrieFalse()
    {
        bebeAnimator.SetBool("bebeSonrie", false);
    }

    public void setBoolActiveCollider(string tag, bool value)
    {
        // Every object found with the tag must carry a BoxCollider, because the GetComponent
        // result is used directly.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(tag);

        foreach (GameObject  go in gameObjects)
        {
            go.GetComponent<BoxCollider>().enabled = value;
        }

    }

    public void setMeadoTrue()
    {
        bebeAnimator.SetBool("bebeMeado", true);
    }

    public void setMeadoFalse()
    {
        bebeAnimator.SetBool("bebeMeado", false);
    }

    public bool isMeado()
    {
        return bebeAnimator.GetBool("bebeMeado");
    }

}

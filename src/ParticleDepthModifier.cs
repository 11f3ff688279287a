/*
 * Sets the particle material's render queue to 3000 plus depth, so depth 5 gives 3005.
 */
using UnityEngine;

public class ParticleDepthModifier : MonoBehaviour {
		
	public int depth;
		 
	void Start () {
		ParticleSystemRenderer psr = gameObject.GetComponent<ParticleSystemRenderer>();
		psr.material.renderQueue = 3000 + depth;
	}
}

/*
 * Handles towel collisions by tag. Water is dried and the baby smiles, with a sound. Hair gets one
 * level messier, soap objects are destroyed, and dirt is cleaned one step.
 */
using UnityEngine;

public class ManagerToalla : MonoBehaviour
{
	private AudioSource AS;
	public string clipsRandom;

	Animator animatorBebe;
	void Awake()
	{
		AS = GetComponent<AudioSource>();
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
	}
	
	void OnCollisionEnter (Collision collision)
	{
		string collisionTag = collision.gameObject.tag;
		
		switch(collisionTag)
		{
		case "agua":
			ManagerAgua managerAgua = collision.gameObject.GetComponent<ManagerAgua>();
			managerAgua.cleanAgua();
			animatorBebe.Play("bebe_sonrie");
			// No new sound starts while one is playing, so rubbing that keeps making contact
			// doesn't restart the clip.
			if (!AS.isPlaying) {
				playSound(clipsRandom);
			}
			break;

		case "pelo":
			ManagerPelo managerPelo = collision.gameObject.GetComponent<ManagerPelo>();
			managerPelo.changePelo(ManagerPelo.PeloStates.Despeinado);
			break;

		case "jabon":
			Destroy(collision.gameObject);
		    break;
		
		case "suciedad":
			ManagerSuciedad managerSuciedad = collision.gameObject.GetComponent<ManagerSuciedad>();
			managerSuciedad.cleanSuciedad();
			break;
		}
	}

	void playSound(string path)
	{
		// clipsRandom holds a path prefix, a semicolon, then comma-separated suffixes. For
		// example, "Sounds/towel_;a,b" loads Sounds/towel_a and Sounds/towel_b and plays one at
		// random.
		if ( path.Contains(";"))
		{
			string columnToSplit = path.Split(';')[1];
			path = path.Split(';')[0];
			
			int numClips = columnToSplit.Split(',').Length;
			
			AudioClip[] clips = new AudioClip[numClips];
			
			for (int i = 0; i < numClips; i++)
			{
				clips[i] = Resources.Load(path + columnToSplit.Split(',')[i]) as AudioClip;
			}
			
			// Split yields at least one element, so this holds whenever a semicolon is present,
			// and an entry not found in Resources becomes a null clip.
			if ( clips.Length > 0 )
			{
				int clipIndex = Random.Range(0, clips.Length);
				
				AS.clip = clips[clipIndex];
				AS.Play();
			}
		}
		else
		{
			// Without a semicolon the whole string is one resource path, and it plays only if it
			// loads.
			AudioClip audio = Resources.Load(path) as AudioClip;
			
			if (audio != null)
			{
				AS.clip = audio;				
				AS.Play();
			}
		}
	}
}

/*
 * Plays songs from an iPod-style strip whose cells are laid out by a UIGrid. index picks the cell
 * the strip slides to, and numSong picks the song to load. A song change tweens the strip and
 * replays unless paused. Playing or stopping also starts or stops the mother's dance and a
 * per-song analytics timer. Enabling restarts from song 0, and disabling stops playback and slides
 * back to the first cell.
 */
using UnityEngine;

public class ManagerMusic : MonoBehaviour 
{
	int index;
	int numSong;

	public GameObject[] songs;

	public Animation panelIpod;

	AudioSource audioSource;

	GameObject madre;

	bool isPause;

	AnalyticsTimerItem AnalyticsTI;

	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
		transform.parent.GetComponent<UIPanel>().Refresh();
		AnalyticsTI =  gameObject.GetComponent<AnalyticsTimerItem>();
	}

	void OnEnable()
	{
		index = 0;
		numSong = 0;
		isPause = false;
		playSong();
	}

	void OnDisable()
	{
		if(!isPause) stopSong();
		index = 0;
		// stopSong has just set isPause, so changeSong only slides the strip back without
		// restarting playback.
		changeSong();
	}
	// Use this for initialization
	void Start () 
	{
		madre = GameObject.FindGameObjectWithTag("Madre");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void nextSong()
	{
		index++;
		// Wraps around: with four songs, next from 3 goes to 0, and prev from 0 goes to 3.
		if(index >= songs.Length)
		{
			index = 0;
		}
		changeSong();
	}

	public void prevSong()
	{
		index--;
		if(index < 0)
		{
			index = songs.Length-1;
		}
		changeSong();
	}

	void changeSong()
	{
		float width = GetComponent<UIGrid>().cellWidth;

		// Each case slides the strip left by whole cells: index 2 with a cellWidth of 300 tweens
		// local x to -600 over one second. Only indexes 0 to 3 have a case.
		switch(index)
		{
		case 0:
			iTween.MoveTo(gameObject,iTween.Hash("x", 0, "time", 1, "islocal", true));
			numSong = 0;
			break;
		case 1:
			iTween.MoveTo(gameObject,iTween.Hash("x", -(width), "time", 1, "islocal", true));
			numSong = 1;
			break;
		case 2:
			iTween.MoveTo(gameObject,iTween.Hash("x", -(width* 2), "time", 1, "islocal", true));
			numSong = 2;
			break;
		case 3:
			iTween.MoveTo(gameObject,iTween.Hash("x", -(width* 3), "time", 1, "islocal", true));
			numSong = 3;
			break;
		}

		if(!isPause) {	
			playSong();
		}
	}

	void play(GameObject btn)
	{
		isPause = false;

		UI2DSprite play_on = btn.transform.FindChild("play_on").GetComponent<UI2DSprite>();

		// Whether the play_on sprite is visible, not isPause, decides if this toggles on or off;
		// stopSong sets isPause back to true.
		if(play_on.enabled){
			play_on.enabled = false;
			stopSong();
		}else{
			play_on.enabled = true;
			playSong();
		}
	}



	void playSong(){

		// The clip is loaded from Resources by the name of the song's GameObject and is started
		// 62.5 seconds in.
		audioSource.clip = Resources.Load ("Songs/" + songs[numSong].name) as AudioClip;

		panelIpod.Play("ipod_altavoz_idle_on");

		audioSource.time = 62.5f;
		audioSource.Play();

		// OnEnable can call this before Start has looked up the mother, so the lookup is repeated
		// here.
		if(madre == null){
			madre = GameObject.FindGameObjectWithTag("Madre");
		}
		madre.GetComponent<ManagerMadre>().activarBaile(index);

		// Ends the previous song's timer before opening one named after the new song.
		AnalyticsTI.endTimer();
		AnalyticsTI.initTimer(songs[numSong].name);
	}

	void stopSong(){

		panelIpod.Play("ipod_altavoz_idle_off");

		isPause = true;
		audioSource.Stop();

		if(madre == null){
			madre = GameObject.FindGameObjectWithTag("Madre");
		}
		madre.GetComponent<ManagerMadre>().desactivarBaile();

		AnalyticsTI.endTimer();
	}


}

/*
 * Tests cover muting, random clip choice and the song strip. Each test builds a small scene with
 * helper methods, drives it through button messages, frames or timed runs, and then checks volume,
 * stored preferences, which sources are playing and where the strip sits. The mute test relies on
 * PlayerPrefs surviving Restart, so the new scene can read back the saved choice.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Sound on/off, random clips, songs. Blank clips used: Resources/Sounds/placeholder/blank_a and blank_b.
public class SoundTests : GameTest
{
	const string Icon = "pop/popUp/menu/MenuRosaArribaRoot/MenuRosaArriba/borde_superior/root/btn_sonido_off/btn_sonido_on";

	// A scene's UI Root with the main pop-up holding the sound button; returns the button's "on" icon.
	static GameObject Scene(out UIButtonMessage soundButton)
	{
		AnalyticsOff();
		GameObject pop = Make("popUpPrincipal");
		pop.tag = "popUpPrincipal";
		GameObject node = pop;
		// Each slash-separated name becomes a child of the previous object, so node ends as the
		// deepest "btn_sonido_on" object; the button goes on its parent.
		foreach (string part in Icon.Split('/')) node = Child(node, part);
		Make("UI Root", typeof(UIRoot), typeof(UIManager));
		soundButton = node.transform.parent.gameObject.AddComponent<UIButtonMessage>();
		soundButton.target = GameObject.Find("UI Root");
		soundButton.functionName = "touchSound";
		return node;
	}

	[Fact]
	public void SoundButtonMutesAndTheChoiceOutlivesARestart()
	{
		UIButtonMessage button;
		GameObject on = Scene(out button);
		Assert.Equal(1, PlayerPrefs.GetInt("isSoundActive")); // a first start has sound on
		button.Send();
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(on.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("isSoundActive"));

		// Volume is still 0 right after the fresh Scene, which shows that the stored 0 is applied
		// without any button press.
		Restart();
		on = Scene(out button);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(on.activeSelf);
		button.Send();
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(on.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("isSoundActive"));
	}

	/// <summary>
	/// The expected names show that the part before ";" is joined with each comma-separated suffix,
	/// and that a missing resource plays nothing.
	/// </summary>
	[Theory]
	[InlineData("Sounds/placeholder/blank_;a,b", "blank_a,blank_b")]
	[InlineData("Sounds/placeholder/blank_b", "blank_b")]
	[InlineData("Sounds/placeholder/none", "")]
	public void Clips_OneOfTheListedClipsIsPlayedAtRandom(string clips, string heard)
	{
		List<AudioSource> sources = new List<AudioSource>();
		// With forty instances, it is very unlikely that a random pick between two clips never
		// chooses one of them.
		for (int i = 0; i < 40; i++)
		{
			GameObject go = Make("fx", typeof(ManagerSound));
			go.GetComponent<ManagerSound>().clipsOnAwake = clips;
			sources.Add(go.GetComponent<AudioSource>());
		}
		EngineHost.Frame();
		SortedSet<string> played = new SortedSet<string>();
		// The SortedSet drops duplicate names and orders the rest, so the joined string is
		// deterministic.
		foreach (AudioSource s in sources) if (s.isPlaying) played.Add(s.clip.name);
		Assert.Equal(heard, string.Join(",", played));
		Assert.Equal(heard == "", sources.TrueForAll(s => !s.isPlaying));
	}

	[Fact]
	public void Songs_NextAndPrevWrapAroundAndAPausedPlayerStaysSilent()
	{
		Make("UI Root");
		Make("Madre", typeof(Animator), typeof(ManagerMadre)).tag = "Madre";
		EngineHost.Frame();
		GameObject panel = Make("ipod", typeof(UIPanel));
		GameObject strip = Child(panel, "canciones", typeof(AudioSource), typeof(AnalyticsTimerItem), typeof(UIGrid));
		// The strip stays inactive until its fields and songs are set, so activating it afterwards
		// shows "pop".
		strip.SetActive(false);
		strip.GetComponent<UIGrid>().cellWidth = 400;
		strip.GetComponent<AnalyticsTimerItem>().timeLimits = new int[0];
		ManagerMusic music = strip.AddComponent<ManagerMusic>();
		music.songs = System.Array.ConvertAll(new[] { "pop", "rock", "jazz", "nana" }, n => new GameObject(n));
		music.panelIpod = Make("altavoz", typeof(Animation)).GetComponent<Animation>();
		GameObject playBtn = Make("btn_play");
		Child(playBtn, "play_on", typeof(UI2DSprite));
		AnalyticsTimerItem playing = strip.GetComponent<AnalyticsTimerItem>();
		strip.SetActive(true);
		Assert.Equal("pop", playing.itemName);

		music.prevSong();
		Run(1.1f);
		// With a cellWidth of 400, prev from index 0 wraps to index 3, giving x = -3 × 400 =
		// -1200; next then wraps back to 0.
		Assert.Equal(-1200f, strip.transform.localPosition.x, 1);
		Assert.Equal("nana", playing.itemName);
		music.nextSong();
		Run(1.1f);
		Assert.Equal(0f, strip.transform.localPosition.x, 1);
		Assert.Equal("pop", playing.itemName);

		strip.SendMessage("play", playBtn); // pause
		Assert.True(music.panelIpod.IsPlaying("ipod_altavoz_idle_off"));
		music.nextSong();
		Run(1.1f);
		// While paused, next still slides to index 1 (-400), but the timer stays off until play
		// resumes.
		Assert.Equal(-400f, strip.transform.localPosition.x, 1);
		Assert.False(playing.timerActive);
		strip.SendMessage("play", playBtn); // play again
		Assert.True(playing.timerActive);
		Assert.Equal("rock", playing.itemName);
	}
}

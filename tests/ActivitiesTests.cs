/*
 * Drives scene 3 through the same messages its buttons and drags send, then asserts on the
 * mother's animator, the side menu's position, the thought cloud and the iPod's music. Scene
 * builds the saved hierarchy by hand. It wires every shelf food and the UIRootScene3 to one
 * ManagerPensamientoComida, then runs a frame so each component has started before a test sends
 * anything. Give replays a drag as OnDragStart, an optional OnCollisionEnter with the mouth's
 * collider, and OnDragEnd. The tests then read the mother's animator state, or its "Song" integer,
 * to see what the action produced.
 */
using UnityEngine;
using Xunit;

/// <summary>Activities in scene 3: the cravings (the food the mother thinks of, given on her mouth), the iPod and her dance.</summary>
public class ActivitiesTests : SceneTest
{
	GameObject root, mom, mouth, menu, shelf, craving, apple, ipod, playButton, btnIpod;
	ManagerMusic music;

	// Scene 3 as saved: the mother, the cravings side menu and thought cloud, the iPod (hidden) and the two buttons.
	void Scene()
	{
		Level(3);
		root = SceneRoot(typeof(UIRootScene3));
		UIRootScene3 scene = root.GetComponent<UIRootScene3>();
		mom = Put(root, "Rubia", typeof(Animator), typeof(BoxCollider), typeof(ManagerMadre));
		mom.tag = "Madre";
		mouth = Put(mom, "Boca", typeof(BoxCollider));
		// The menu starts at x 1000, its closed place. Opening the cravings brings it to 655, and
		// opening the iPod sends it back to 1000.
		menu = scene.menuLateral = Put(root, "menu_lateral");
		menu.transform.localPosition = new Vector3(1000, 0, 0);
		shelf = Put(Put(menu, "scroll", typeof(UIScrollView)), "grid");
		foreach (string food in new[] { "1_manzana", "2_pera" })
			Put(shelf, food, typeof(UI2DSprite), typeof(BoxCollider), typeof(ManagerAntojos));
		GameObject thought = Put(Put(root, "nube", typeof(Animator)), "pensamiento", typeof(ManagerPensamientoComida));
		craving = Put(thought, "antojo_manzana", typeof(Animation));
		// Saved inactive. touchApple must activate it and play antojo_aparecer, which the first
		// test checks right after the touch.
		craving.SetActive(false);
		// Every food and the scene share one thought manager, so the food given is compared with
		// the one the cloud shows.
		foreach (ManagerAntojos food in shelf.GetComponentsInChildren<ManagerAntojos>())
			food.managerPensamiento = thought.GetComponent<ManagerPensamientoComida>();
		scene.managerPensamiento = thought.GetComponent<ManagerPensamientoComida>();
		apple = Put(root, "btn_manzana", typeof(Animation), typeof(BoxCollider));
		btnIpod = Put(root, "btn_ipod", typeof(Animation), typeof(BoxCollider));
		ipod = scene.iPod = Put(root, "ipod", typeof(Animation));
		ipod.SetActive(false);
		Put(ipod, "btn_next", typeof(BoxCollider));
		Put(ipod, "btn_prev", typeof(BoxCollider));
		playButton = Put(ipod, "btn_play");
		Put(playButton, "play_on", typeof(UI2DSprite));
		GameObject songs = Put(Put(ipod, "panel", typeof(UIPanel)), "canciones", typeof(UIGrid), typeof(AudioSource), typeof(AnalyticsTimerItem));
		songs.GetComponent<AnalyticsTimerItem>().timeLimits = new int[0];
		music = songs.AddComponent<ManagerMusic>();
		music.panelIpod = ipod.animation;
		// Four songs, indices 0 to 3. prevSong from song 0 wraps to index 3, so the grid slides to
		// -3 cell widths.
		music.songs = new[] { Put(songs, "cancion1"), Put(songs, "cancion2"), Put(songs, "cancion3"), Put(songs, "cancion4") };
		// One frame so the components' startup runs before any message arrives.
		EngineHost.Frame();
	}

	/// <summary>
	/// Only layer 0 of the mother's animator is checked.
	/// </summary>
	bool MomIn(string state) { return mom.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state); }
	/// <summary>
	/// The tests read -1 here as no song playing and no dance.
	/// </summary>
	int Song() { return mom.GetComponent<Animator>().GetInteger("Song"); }

	// The player drags a food from the side menu and lets it go, on the mouth or elsewhere.
	void Give(string food, bool onMouth)
	{
		GameObject item = shelf.transform.Find(food).gameObject;
		item.SendMessage("OnDragStart");
		// Starting a drag disables the shelf's scroll view so the list does not scroll under the
		// finger. The end of the drag must enable it again.
		Assert.False(shelf.transform.parent.GetComponent<UIScrollView>().enabled);
		if (onMouth) item.SendMessage("OnCollisionEnter", new Collision(mouth.collider));
		item.SendMessage("OnDragEnd");
		Assert.True(shelf.transform.parent.GetComponent<UIScrollView>().enabled);
		// Given or not, the food must end back under the grid, ready for another drag.
		Assert.Equal(shelf.transform, item.transform.parent);
	}

	[Fact]
	public void TheAppleOpensTheCravingsAndTheFoodSheThinksOfIsEaten()
	{
		Scene();
		root.SendMessage("touchApple", apple);
		Assert.True(craving.activeSelf && craving.animation.IsPlaying("antojo_aparecer"));
		// Lets the appear animation and the menu's slide finish before their end positions are
		// read.
		Run(1.1f);

		Assert.Equal(655f, menu.transform.localPosition.x, 1);
		Assert.True(mom.GetComponent<Animator>().GetBool("tieneAntojos"));
		// While the cravings are open, neither the apple button nor the mother's collider takes
		// touches.
		Assert.False(apple.collider.enabled || mom.collider.enabled);

		Give("1_manzana", true);
		Assert.True(MomIn("acepta_vitaminas"));
	}

	[Theory]
	[InlineData("2_pera", true, "rechaza_vitaminas2")]   // not what she thinks of
	[InlineData("1_manzana", false, "idle2")]            // not on her mouth
	public void OtherFoodIsRefusedAndFoodOffTheMouthIgnored(string food, bool onMouth, string state)
	{
		Scene();
		root.SendMessage("touchApple", apple);
		Give(food, onMouth);
		Assert.True(MomIn(state));
	}

	[Fact]
	public void TheIpodClosesTheCravingsMutesTheMusicAndTheMotherDancesToTheSongShown()
	{
		Scene();
		root.SendMessage("touchApple", apple);
		Run(1.1f);
		root.SendMessage("touchIpod", btnIpod);
		Assert.True(ipod.activeSelf && ipod.animation.IsPlaying("ipod_aparecer"));
		Run(1.1f);

		Assert.Equal(1000f, menu.transform.localPosition.x, 1);
		// The scene root's own AudioSource is muted while the iPod plays.
		Assert.Equal(0f, root.GetComponent<AudioSource>().volume);
		Assert.True(MomIn("empieza_bailar"));
		Assert.Equal(0, Song());

		music.SendMessage("prevSong");   // wraps to the last song
		Run(1.1f);
		Assert.Equal(-3 * music.GetComponent<UIGrid>().cellWidth, music.transform.localPosition.x, 1);
		Assert.Equal(3, Song());
		// Song 3 sets the songs' AudioSource time to 62.5 s.
		Assert.Equal(62.5f, music.GetComponent<AudioSource>().time, 1);

		music.SendMessage("play", playButton);   // lit: plays on
		Assert.Equal(3, Song());
		music.SendMessage("play", playButton);   // pause: she stops dancing
		Assert.Equal(-1, Song());
		Assert.True(ipod.animation.IsPlaying("ipod_altavoz_idle_off"));
		// While paused, nextSong moves on (3 wraps to 0) but the dance stays off until play is
		// pressed again, which then reports song 0.
		music.SendMessage("nextSong");
		Assert.Equal(-1, Song());
		music.SendMessage("play", playButton);
		Assert.Equal(0, Song());

		root.SendMessage("touchApple", apple);   // closes the iPod: the song and the dance stop
		Assert.Equal(-1, Song());
		// Closing must also stop the songs' timer, not only the audio.
		Assert.False(music.GetComponent<AudioSource>().isPlaying || music.GetComponent<AnalyticsTimerItem>().timerActive);
	}
}

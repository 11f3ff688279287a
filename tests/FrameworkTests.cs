/*
 * Exercises the shared UI framework pieces one at a time on hand-built objects: the animated
 * button's tap path, the unscaled and animator playback helpers, the counter and running average,
 * camera anchoring, paged scrolling, pop-up closing, the balloon and the A/B group store. Tests
 * that depend on time set Time.timeScale to zero, which shows the helpers run on real time.
 * Objects are mostly built inactive and activated once their fields are set, so their start-up
 * code sees the finished setup.
 */
using System;
using com.CYNORIX.GameManagerFramework.Full;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest
{
	[Fact]
	public void AnimatedButtonTappedInPauseSendsItsActionAndPlaysPressedThenReleased()
	{
		// With the game paused the button must still react and animate, so nothing it does may
		// depend on scaled time.
		Time.timeScale = 0f;
		AnimatedButton button = Button(out Animation anim);
		int acted = 0;
		button.OnAction += b => acted++;
		// The tap lands in the middle of the 1080x1920 screen, where the orthographic camera at
		// the origin sees the button. One tap raises OnAction once and sends ButtonPushed to the
		// promo target, which opens its url.
		button.SendMessage("OnGesture", new Gesture { start = new Vector2(540, 960) });
		Assert.Equal(1, acted);
		Assert.True(Logged("Application.OpenURL: market://details?id=com.example.promo.app2"));
		Assert.True(anim.IsPlaying("pressed"));

		Run(0.3f);
		// 0.3 s into a 0.5 s clip is 0.6 of it. After 0.6 s in all, the pressed clip has ended and
		// released is playing.
		Assert.Equal(0.6f, anim["pressed"].normalizedTime, 2);
		Run(0.3f);
		Assert.True(anim.IsPlaying("released") && !anim.IsPlaying("pressed"));
	}

	/// <summary>
	/// At x = 100 the tap misses the button. At x = 540 it hits the right spot, but a collider at z
	/// 5 lies between the camera and the button at z 10, so the ray stops there. Either way there
	/// is no action and no animation.
	/// </summary>
	[Theory]
	[InlineData(100, false)]
	[InlineData(540, true)]
	public void ButtonBaseIgnoresATapOffItOrBehindAnother(float x, bool blocked)
	{
		AnimatedButton button = Button(out Animation anim);
		if (blocked) Make("Blocker", typeof(BoxCollider)).transform.position = new Vector3(0, 0, 5);
		button.SendMessage("OnGesture", new Gesture { start = new Vector2(x, 960) });
		Assert.False(Logged("Application.OpenURL"));
		Assert.False(anim.isPlaying);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, false)]
	[InlineData(false, true)]
	public void PlayUnscaledAnimationRunsInRealTimeThenEndsOrLoops(bool full, bool loop)
	{
		Time.timeScale = 0f;
		GameObject go = Make("Star", typeof(Animation));
		AnimationClip clip = new AnimationClip("spin", 2f);
		if (loop) clip.wrapMode = WrapMode.Loop;
		go.animation.AddClip(clip, "spin");
		// When full is true the class comes from the Full namespace; otherwise it is the
		// same-named class from its parent namespace. Both get the same checks.
		Type player = full ? typeof(PlayUnscaledAnimation) : typeof(com.CYNORIX.GameManagerFramework.PlayUnscaledAnimation);
		if (full) ((PlayUnscaledAnimation)go.AddComponent(player)).Play(clip);
		else ((com.CYNORIX.GameManagerFramework.PlayUnscaledAnimation)go.AddComponent(player)).Play(clip);
		Run(1f);
		// The clip is 2 s long, so after 1 s it is at 0.5. After 2.5 s a clip that plays once has
		// ended and the player component has removed itself. A looping one stays, at 2.5 mod 2 =
		// 0.5 s, which is 0.25 of the clip.
		Assert.Equal(0.5f, go.animation["spin"].normalizedTime, 2);
		Run(1.5f);
		Assert.Equal(loop, go.GetComponent(player) != null);
		if (loop) Assert.Equal(0.25f, go.animation["spin"].normalizedTime, 2);
	}

	[Fact]
	public void PlayAnimatorUntilCallsBackOnceAtTheStateEndAndMayPlayAgain()
	{
		GameObject go = Make("Baby", typeof(Animator), typeof(PlayAnimatorUntil));
		PlayAnimatorUntil until = go.GetComponent<PlayAnimatorUntil>();
		int calls = 0;
		// The callback starts a second state from inside itself, so the helper has to accept a new
		// Play during its own callback. sleep ends between 0.9 s and 1.1 s. The totals 1 and then
		// 11 show each callback ran exactly once.
		until.Play("sleep", 0, () => { calls++; until.Play("wake", 0, () => calls += 10); });
		Run(0.9f);
		Assert.Equal(0, calls);
		Run(0.2f);
		Assert.Equal(1, calls);
		Assert.True(go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("wake"));
		Run(2f);
		Assert.Equal(11, calls);
	}

	[Fact]
	public void PlayAnimatorUntilPlayedAgainBeforeTheEndCallsBackOnlyTheNewOne()
	{
		PlayAnimatorUntil until = Make("Baby", typeof(Animator), typeof(PlayAnimatorUntil)).GetComponent<PlayAnimatorUntil>();
		int calls = 0;
		until.Play("sleep", 0, () => calls++);
		Run(0.5f);
		// Replacing the state halfway through drops the sleep callback. Only wake's +10 is
		// counted, and nothing throws.
		until.Play("wake", 0, () => calls += 10);
		Run(2f);
		Assert.Equal(10, calls);
		Assert.False(Logged("Exception"));
	}

	[Fact]
	public void CounterCountsOnlyOnceStartedAndRestartsOnlyWhenAsked()
	{
		// An unstarted counter reports -1 from Increase and Get. Start on a running counter keeps
		// its count (1, then 2) unless its second argument is true, which sets it back to 0. End
		// returns the final count and forgets the counter, so a second End gives -1.
		Assert.Equal(-1, Counter.Increase("taps"));
		Assert.Equal(-1, Counter.Get("taps"));
		Counter.Start("taps");
		Counter.Increase("taps");
		Counter.Start("taps");
		Assert.Equal(2, Counter.Increase("taps"));
		Counter.Start("taps", true);
		Assert.Equal(1, Counter.Increase("taps"));
		Assert.Equal(1, Counter.End("taps"));
		Assert.Equal(-1, Counter.End("taps"));
	}

	[Fact]
	public void AverageFloatAveragesTheLastValuesCountingUnsetOnesAsZero()
	{
		AverageFloat average = new AverageFloat();
		// Reset(n) sizes the window to n values, and unset values count as zero: 8 / 4 = 2. With
		// three slots and four values only the last three count: (6 + 9 + 12) / 3 = 9.
		average.Reset(4);
		average.SetNewValue(8f);
		Assert.Equal(2f, average.GetValue());
		average.Reset(3);
		foreach (float v in new[] { 3f, 6f, 9f, 12f }) average.SetNewValue(v);
		Assert.Equal(9f, average.GetValue());
	}

	/// <summary>
	/// The camera keeps Unity's default orthographic size of 5, so on the 1080x1920 screen it sees
	/// x from -2.8125 to 2.8125 and y from -5 to 5. Offsets are fractions of the whole view. For
	/// example, Left with 0.1 gives -2.8125 + 0.1 * 5.625 = -2.25, and Bottom with 0.25 gives -5 +
	/// 0.25 * 10 = -2.5. z is taken straight from relativeOffset.
	/// </summary>
	[Theory]
	[InlineData(AnchorPoint.Side.TopRight, 0f, 0f, 2.8125f, 5f)]
	[InlineData(AnchorPoint.Side.BottomLeft, 0f, 0f, -2.8125f, -5f)]
	[InlineData(AnchorPoint.Side.Left, 0.1f, 0f, -2.25f, 0f)]
	[InlineData(AnchorPoint.Side.Bottom, 0f, 0.25f, 0f, -2.5f)]
	[InlineData(AnchorPoint.Side.Center, 0f, 0f, 0f, 0f)]
	public void AnchorPointSticksToItsSideOfTheCamera(AnchorPoint.Side side, float offX, float offY, float x, float y)
	{
		Camera cam = Make("UICamera", typeof(Camera)).GetComponent<Camera>();
		cam.orthographic = true;
		GameObject go = new GameObject("Corner");
		go.SetActive(false);
		AnchorPoint anchor = go.AddComponent<AnchorPoint>();
		anchor.side = side;
		anchor.relativeOffset = new Vector3(offX, offY, 2f);
		anchor.uiCamera = cam;
		go.SetActive(true);
		// The position is scrambled after activation, so the asserted position must be the one the
		// anchor sets during the frame.
		go.transform.position = new Vector3(9, 9, 9);
		EngineHost.Frame();
		Assert.Equal(x, go.transform.position.x, 3);
		Assert.Equal(y, go.transform.position.y, 3);
		Assert.Equal(2f, go.transform.position.z);
	}

	/// <summary>
	/// The swipe is dx, then the item is lifted by dy before release. On two pages, -150 turns to
	/// page 1 and the shelf settles at -1500. A 50 swipe is too short and springs back to 0, and
	/// with one page there is nothing to turn to. A 30 lift makes the swipe not level, so the shelf
	/// stays where the drag left it, at -150, and the page stays 0.
	/// </summary>
	[Theory]
	[InlineData(-150f, 0f, 2, -1500f, 1)]
	[InlineData(-50f, 0f, 2, 0f, 0)]
	[InlineData(-150f, 0f, 1, 0f, 0)]
	[InlineData(-150f, 30f, 2, -150f, 0)]
	public void PagedScrollTurnsAPageOnlyOnALongEnoughLevelSwipe(float dx, float dy, int pages, float x, int page)
	{
		Make("UI Root");
		Make("slides");
		GameObject shelf = Make("Shelf", typeof(UIPanel), typeof(UIScrollView));
		shelf.GetComponent<UIScrollView>().pages = pages;
		GameObject item = Child(shelf, "Item", typeof(UIScrollDragPageable));
		item.GetComponent<UIScrollDragPageable>().scrollView = shelf.GetComponent<UIScrollView>();
		EngineHost.Frame();
		Assert.Equal(4000f, shelf.GetComponent<UIPanel>().baseClipRegion.z);

		item.SendMessage("OnDragStart");
		item.SendMessage("OnDrag", new Vector2(dx, 0));
		item.transform.localPosition += new Vector3(0, dy, 0);
		item.SendMessage("OnDragEnd");
		Run(2f);
		Assert.Equal(x, shelf.transform.localPosition.x, 1);
		Assert.Equal(page, UIManager.currentSceneMami);
	}

	[Fact]
	public void PopUpPrincipalClosesOnceAfterItsOutAnimationEvenWhenCancelledTwice()
	{
		UIManager ui = Make("UI Root", typeof(UIManager)).GetComponent<UIManager>();
		ui.menuPopActivo = true;
		GameObject opener = Make("btnMenu");
		opener.SetActive(false);
		GameObject menu = new GameObject("MenuPop");
		menu.SetActive(false);
		Child(menu, "popUp", typeof(Animator));
		PopUpPrincipal pop = menu.AddComponent<PopUpPrincipal>();
		pop.activador = opener;
		menu.SetActive(true);

		// touchCancel clears menuPopActivo at once. The second cancel at 0.5 s must not start
		// another close. The menu is still there at 1.4 s and gone by 1.6 s with its opener shown
		// again, and the destroy message appears only once. menu == null works because Unity's ==
		// reports a destroyed object as null.
		pop.touchCancel();
		Assert.False(ui.menuPopActivo);
		Run(0.5f);
		pop.touchCancel();
		Run(0.9f);
		Assert.True(menu != null && !opener.activeSelf);
		Run(0.2f);
		Assert.True(menu == null && opener.activeSelf);
		Assert.Single(EngineHost.Log.FindAll(l => l.Contains("EL OBJETO DESTRUIDO ES :MenuPop")));
	}

	[Fact]
	public void PopUpHomeSlidesInAndOnCancelSlidesBackThenGoes()
	{
		GameObject home = new GameObject("popUpHome");
		home.SetActive(false);
		GameObject popUp = Child(home, "popUp");
		popUp.transform.localPosition = new Vector3(0, -900, 0);
		home.AddComponent<PopUpHome>();
		home.SetActive(true);
		// The panel starts at -900 and has slid up to 150 after 0.8 s. Cancel slides it back to
		// -900, and the pop-up is destroyed between 0.4 s and 0.6 s later.
		Run(0.8f);
		Assert.Equal(150f, popUp.transform.localPosition.y, 1);
		home.SendMessage("touchCancel");
		Run(0.4f);
		Assert.True(home != null);
		Run(0.2f);
		Assert.True(home == null);
		Assert.Equal(-900f, popUp.transform.localPosition.y, 1);
	}

	[Fact]
	public void BalloonPopsOnTouchAndComesBackATenthOfASecondLater()
	{
		GameObject balloon = Make("globo1", typeof(UI2DSprite), typeof(BoxCollider), typeof(Animation), typeof(AudioSource), typeof(TouchGlobo));
		Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		sprite.name = "globo1";
		balloon.GetComponent<UI2DSprite>().sprite2D = sprite;
		balloon.GetComponent<AudioSource>().clip = AudioClip.Create("pop", 44100, 1, 44100, false);
		balloon.transform.localPosition = new Vector3(10, 20, 0);
		// The position at the first frame, (10, 20), is where the balloon returns after popping.
		// Moving it to y 400 and playing its clip puts it mid-flight before the tap.
		EngineHost.Frame();
		balloon.transform.localPosition = new Vector3(10, 400, 0);
		balloon.animation.Play("globo1");

		UIButtonMessage tap = Make("tap", typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
		tap.target = balloon;
		tap.functionName = "touch";
		tap.Send();
		// Right after the touch the collider and animation are off and the pop sound plays. Within
		// 0.2 s both are back on and the balloon is at its first position.
		Assert.False(balloon.collider.enabled || balloon.animation.isPlaying);
		Assert.True(balloon.GetComponent<AudioSource>().isPlaying);
		Run(0.2f);
		Assert.True(balloon.collider.enabled && balloon.animation.IsPlaying("globo1"));
		Assert.Equal(new Vector3(10, 20, 0), balloon.transform.localPosition);
	}

	[Fact]
	public void AbGroupIsKeptAcrossARestart()
	{
		// The first GetABType draws a group and logs Generated. After Restart the group is read
		// back from what was kept, logged as Read, and no new group is drawn.
		ABType group = ABTestManager.GetABType();
		Assert.True(Logged("[ABTestManager] Generated ABType " + group));
		Restart();
		Assert.Equal("_" + group, ABTestManager.GetABTypeSuffix());
		Assert.True(Logged("[ABTestManager] Read ABType " + group));
		Assert.False(Logged("Generated"));
	}

	// A paused game's button facing the camera: its tap opens a store page (a promo button's action), its clips are
	// half a second long.
	static AnimatedButton Button(out Animation anim)
	{
		// The camera sits at the origin looking along +z and sees the button at z 10. SetCamera
		// gives the button the camera to cast taps from, and Action names the method sent to
		// target when it is tapped.
		Camera cam = Make("Camera", typeof(Camera)).GetComponent<Camera>();
		cam.orthographic = true;
		PopupPromoButton promo = Make("Promo", typeof(PopupPromoButton)).GetComponent<PopupPromoButton>();
		promo.url = "market://details?id=com.example.promo.app2";
		GameObject go = new GameObject("Button");
		go.SetActive(false);
		go.transform.position = new Vector3(0, 0, 10);
		go.AddComponent<BoxCollider>();
		anim = go.AddComponent<Animation>();
		AnimatedButton button = go.AddComponent<AnimatedButton>();
		button.anim = anim;
		button.buttonPressed = new AnimationClip("pressed", 0.5f);
		button.buttonReleased = new AnimationClip("released", 0.5f);
		button.target = promo.gameObject;
		button.Action = "ButtonPushed";
		button.SetCamera(cam);
		go.SetActive(true);
		return button;
	}
}

/*
 * Tests GD's level and score rules, the message queue, the collider forwarder, touch tracking, the
 * Sprite and Shell flip-books and effect sound by driving the engine frame by frame and checking
 * results. Most tests call Play.Clean first, because GD, PlayerPrefs and Engine hold static state
 * that one test would otherwise leave for the next; parallel runs are switched off for the same
 * reason.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that play rests on: GD's levels and scores, messages, touch, flip-books and sound.</summary>
public class RulesTests
{
	[Fact]
	public void AClearedRoundRaisesTheLevelAndTheTarget()
	{
		Play.Clean();
		GD.ResetScore();
		GD.mScore = 25;
		GD.UpdateScore();
		// The expected values fit target = score + add: 25 + 20 = 45 here, and 100 + 30 = 130 at
		// level 7.
		Assert.Equal((2u, 20u, 45u), (GD.mLevel, GD.mAddScore, GD.mTargetScore));
		Assert.Equal(2, PlayerPrefs.GetInt("Level", 0));

		// Level 7 adds 10; a bonus level keeps the last target.
		GD.mLevel = 6;
		GD.mScore = 100;
		GD.UpdateScore();
		Assert.Equal((7u, 30u, 130u), (GD.mLevel, GD.mAddScore, GD.mTargetScore));
		GD.mLevel = 4;
		GD.mScore = 200;
		GD.UpdateScore();
		// Level 5 is a bonus level, so both the add and the target stay at 30 and 130.
		Assert.Equal((5u, 30u, 130u), (GD.mLevel, GD.mAddScore, GD.mTargetScore));
	}

	[Fact]
	public void AFailedRoundReloadsTheSavedLevelAndScoreAndKeepsTheBest()
	{
		Play.Clean();
		PlayerPrefs.SetInt("Level", 3);
		PlayerPrefs.SetInt("Score", 40);
		PlayerPrefs.SetInt("AddScore", 20);
		GD.LoadScore();
		// The loaded target is the saved score plus its add: 40 + 20 = 60.
		Assert.Equal(60u, GD.mTargetScore);
		GD.mScore = 50;
		GD.UpdateScore();
		// Since 50 falls short of 60, the level stays 3 and the score goes back to the saved 40,
		// while 50 becomes the new highest score.
		Assert.Equal((3u, 40u, 50u), (GD.mLevel, GD.mScore, GD.mHighestScore));
		Assert.Equal(50, PlayerPrefs.GetInt("HighestScore", 0));

		GD.mScore = 70;
		GD.mBomb = true;
		// 70 passes the target of 60, but a bomb flag still makes the stage count as not cleared.
		Assert.False(GD.IsStageCleared());
	}

	[Fact]
	public void BonusBombAndShellLevels()
	{
		foreach (var (level, bonus, bomb, shell) in new[] { (1u, false, false, false), (2u, false, false, true),
			(5u, true, false, false), (6u, false, true, true), (10u, true, false, false) })
		{
			GD.mLevel = level;
			Assert.Equal((bonus, bomb, shell), (GD.IsBonusLevel(), GD.IsBombLevel(), GD.IsShellLevel()));
		}
	}

	[Fact]
	public void BallsInARowBuildACombo()
	{
		GD.ResetContinuousScore();
		GD.mScore = 0;
		GD.BreakVase(0, 1);
		GD.BreakVase(1, 2);
		GD.BreakVase(2, 3);
		// The expected 6 is 1 + 2 + 3, the values passed in the three calls.
		Assert.Equal(6u, GD.GetScore());
		GD.BreakVase(3, 5);
		Assert.Equal(1u, GD.GetContinuousScore());
	}

	[Fact]
	public void TheQueueSendsOneDueMessageACallWithOrWithoutAValue()
	{
		Play.Clean();
		Probe probe = new GameObject("Probe").AddComponent<Probe>();
		MsgQueue queue = new MsgQueue();
		queue.Add(new MsgElement(0.5f, probe.gameObject, "msgHit", 4));
		queue.Add(new MsgElement(0, probe.gameObject, "msgDone"));
		// The first two Update calls deliver only the zero-delay message, one per call; the 0.5 s
		// message becomes due only after Engine.Run advances time.
		Engine.Frame();
		queue.Update();
		queue.Update();
		Assert.Equal(new object[] { "done" }, probe.got);
		Engine.Run(0.5f);
		queue.Update();
		Assert.Equal(new object[] { "done", 4 }, probe.got);
	}

	[Fact]
	public void TheColliderListnerForwardsOnlyItsCallbackWhileEnabled()
	{
		Play.Clean();
		GameObject go = new GameObject("Zone");
		Probe probe = go.AddComponent<Probe>();
		Collider other = new GameObject("Ball").AddComponent<Collider>();
		ColliderListner listner = go.AddComponent<ColliderListner>();
		listner.functionName = "msgHit";
		listner.trigger = ColliderListner.Trigger.OnTriggerEnter;
		// The exit message is ignored because the trigger is set to enter, and the last enter
		// arrives while disabled, so only one call is forwarded.
		go.SendMessage("OnTriggerExit", other);
		go.SendMessage("OnTriggerEnter", other);
		listner.enabled = false;
		go.SendMessage("OnTriggerEnter", other);
		Assert.Equal(new object[] { other }, probe.got);
		// The target defaults to the listener's own object.
		Assert.Equal(go, listner.target);
	}

	[Fact]
	public void TheToucherFollowsAPressADragAndARelease()
	{
		Play.Clean();
		Input.mouseButton = true;
		Input.mousePosition = new Vector3(100, 600, 0);
		Engine.Frame();
		Assert.True(Toucher.IsTouched());
		// The y comes back as 40 rather than 600, so positions are flipped on y; the delta below
		// follows the same axis: mouse y falls 100 and delta y is +100.
		Assert.Equal((100f, 40f), (Toucher.GetPos().x, Toucher.GetPos().y));
		Input.mousePosition = new Vector3(150, 500, 0);
		Engine.Frame();
		Assert.True(Toucher.IsTouching() && !Toucher.IsTouched());
		Assert.Equal((50f, 100f), (Toucher.GetDelta().x, Toucher.GetDelta().y));
		Input.mouseButton = false;
		Engine.Frame();
		Assert.True(Toucher.IsUntouched() && !Toucher.IsTouching());
	}

	/// <summary>
	/// Sets the public texture and rate fields by reflection, then runs one frame so the
	/// component's startup code has run before the test plays it.
	/// </summary>
	static T FlipBook<T>(Texture[] textures) where T : MonoBehaviour
	{
		GameObject go = new GameObject("FlipBook");
		go.AddComponent<Renderer>();
		T book = go.AddComponent<T>();
		typeof(T).GetField("mTextures").SetValue(book, textures);
		typeof(T).GetField("mFramePerSec").SetValue(book, 10);
		Engine.Frame();
		return book;
	}

	[Fact]
	public void SpriteAndShellShowAFrameEveryTenthOfASecondUntilTheirTime()
	{
		Play.Clean();
		Texture[] textures = { new Texture { name = "a" }, new Texture { name = "b" }, new Texture { name = "c" } };
		Sprite sprite = FlipBook<Sprite>(textures);
		// A sprite stays hidden until it is played.
		Assert.False(sprite.gameObject.active);
		sprite.PlayAnimation(0.5f);
		Assert.Equal("a", sprite.renderer.material.mainTexture.name);
		Engine.Run(0.12f);
		Assert.Equal("b", sprite.renderer.material.mainTexture.name);
		// After 0.52 s in all, past its 0.5 s, the sprite stops and hides itself; a shell instead
		// stays visible on its last frame.
		Engine.Run(0.4f);
		Assert.False(sprite.IsPlaying() || sprite.gameObject.active);

		Shell shell = FlipBook<Shell>(textures);
		shell.renderObj = shell.gameObject;
		shell.PlayAnimation(0.2f);
		Engine.Run(0.3f);
		Assert.False(shell.IsPlaying());
		Assert.True(shell.gameObject.active);
		Assert.Equal("b", shell.renderer.material.mainTexture.name);
		// It stops at 0.3 s in the frame that would show the next texture: it still rests on "b".
		shell.PlayAnimation(0.3f);
		Engine.Run(0.4f);
		Assert.Equal("b", shell.renderer.material.mainTexture.name);
	}

	[Fact]
	public void ESoundIsSilentWhileEffectsAreOff()
	{
		Play.Clean();
		GameObject go = new GameObject("Sound");
		AudioSource source = go.AddComponent<AudioSource>();
		go.AddComponent<ESound>();
		// GD.mESound is the global switch that PlayESound checks.
		GD.mESound = false;
		ESound.PlayESound(go, new AudioClip());
		Assert.False(source.isPlaying);
		GD.mESound = true;
		ESound.PlayESound(go, new AudioClip());
		Assert.True(source.isPlaying);
	}
}

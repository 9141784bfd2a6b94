/*
 * Drives the game's scripts through the engine's frames and checks what they show: a mark's digits
 * and hiding, a position tween's end, the loading screen's delay, the music setting and the race
 * panel's swipes. Most tests start a scene through the Play or Program helpers, then advance time
 * with Engine.Run or host commands and inspect objects found by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game's marks, tweens, loading screen, music and race panel, as the game joins them.</summary>
public class GameTests
{
	/// <summary>
	/// A shown digit reads as its texture name and a hidden one as a dash, so a whole mark reads as
	/// a string such as 7--.
	/// </summary>
	static string Digit(GameObject digit) { return digit.active ? digit.renderer.material.mainTexture.name : "-"; }

	[Fact]
	public void AMarkShowsTheLastDigitsAndHidesWhenItsTweenEnds()
	{
		Play.Start(GD.SCN_RACE);
		Mark mark = Play.Get<Mark>("Mark0");
		// 12345 has five digits and the mark has three digit objects, so only the last three, 345,
		// are expected.
		mark.SetNumber(12345);
		Assert.Equal("345", string.Concat(mark.numberObj.Select(Digit)));
		mark.SetNumber(7);
		// A one-digit number leaves the other two digit objects hidden, read as dashes.
		Assert.Equal("7--", string.Concat(mark.numberObj.Select(Digit)));
		// At the fixed 1/60 s step, 0.6 s is about 36 frames, and the mark is expected to be
		// inactive by then.
		Engine.Run(0.6f);
		Assert.False(mark.gameObject.active);
	}

	[Fact]
	public void AOnceTweenStopsAtItsEndValueAndSendsItsMessage()
	{
		Play.Clean();
		GameObject go = new GameObject("Effect");
		Probe probe = go.AddComponent<Probe>();
		Tween_Position tween = go.AddComponent<Tween_Position>();
		tween.to = new Vector3(0, 2, 0);
		tween.target = go;
		tween.functionName = "msgDone";
		tween.Reset();
		tween.Play(true);
		// After about 0.5 s the tween is still enabled and short of y = 2; after about 1.1 s in
		// all it is expected to have stopped exactly at 2 and disabled itself.
		Engine.Run(0.5f);
		Assert.True(tween.enabled && go.transform.localPosition.y < 2);
		Engine.Run(0.6f);
		Assert.Equal((2f, false), (go.transform.localPosition.y, tween.enabled));
		// The probe on the same object is expected to have recorded exactly one value, "done".
		Assert.Equal(new object[] { "done" }, probe.got);
	}

	[Fact]
	public void TheLoadingScreenActivatesTheRaceAfterItsSecondsAndNotBefore()
	{
		Play.Start(GD.SCN_STATION);
		Play.Find("Station").SendMessage("msgLoadLevelByLoadingScreen", "scnRace^2");
		// Engine.Frame applies a requested level only at its end, so one frame runs before the
		// loading screen is looked for.
		Engine.Frame();
		Assert.NotNull(Play.Find("Loading"));
		// After about 1.9 s the time label is still empty; about 0.2 s more passes the 2 s mark,
		// when it reads 60 and the loading screen is gone.
		Engine.Run(1.9f);
		Assert.Equal("", Play.Text("Time"));
		Engine.Run(0.2f);
		Assert.Equal("60", Play.Text("Time"));
		Assert.Null(Play.Find("Loading"));
	}

	[Fact]
	public void MusicStaysSilentWhileItIsOff()
	{
		Play.Clean();
		PlayerPrefs.SetInt("Music", 0);
		Program.Start(GD.SCN_STATION);
		// The stored Music value is 0 before the scene starts, and after two clicks the station's
		// AudioSource is still expected to be silent.
		Program.Command("click Music");
		Program.Command("click Music");
		Assert.False(Play.Get<AudioSource>("Station").isPlaying);
	}

	static int Balls() { return Engine.objects.Count(g => g.name == "Ball(Clone)"); }

	[Fact]
	public void ThePanelThrowsOnADragAndNotOnATap()
	{
		Play.Race();
		// A move of 5 by 4 pixels counts as a tap, so the count of Ball(Clone) objects stays at 1.
		Program.Command("swipe 480 100 485 104");
		Assert.Equal(1, Balls());
		// A drag of 300 by 300 pixels is expected to throw along the diagonal: equal x and z
		// speeds to three places, moving forward on z.
		Program.Command("swipe 480 100 780 400");
		Rigidbody ball = Engine.objects.Select(g => g.rigidbody).Last(r => r != null);
		Assert.Equal(ball.velocity.x, ball.velocity.z, 3);
		Assert.True(ball.velocity.z > 0);
	}

	[Fact]
	public void ABombEndsTheRoundOneSecondLater()
	{
		Play.Race();
		// The bomb message reaches the panel before the throw; 0.8 s later the race still exists,
		// and 0.2 s after that the result screen is found.
		Play.Find("Panel").SendMessage("msgBomb");
		Program.Command("swipe 480 100 480 400");
		Assert.Equal(1, Balls());
		Program.Command("wait 0.8");
		Assert.NotNull(Play.Find("Race"));
		Program.Command("wait 0.2");
		Assert.NotNull(Play.Find("Result"));
	}
}

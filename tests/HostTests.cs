/*
 * Plays whole rounds through the host's text commands (click, wait, swipe, back) and the Play
 * helpers, then reads labels, vases and stored PlayerPrefs to check menu flow, scoring and combos,
 * the bomb and the shell, bonus levels, the result screen and one-shot buttons. A vase is reached
 * as the first child of a holder named Vase0 to Vase4, and it counts as broken when its obj3D
 * object is active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game, played through the host's scenes and commands.</summary>
public class HostTests
{
	/// <summary>
	/// The holder's first child is the vase in play; on a bonus level a second child appears after
	/// it breaks.
	/// </summary>
	static GameObject Vase(int pos) { return Play.Find("Vase" + pos).transform.GetChild(0).gameObject; }
	static bool Broken(GameObject vase) { return vase.GetComponent<Vase>().obj3D.active; }
	static Vector3 At(GameObject go) { return go.transform.position; }

	[Fact]
	public void NewReachesAnActivatedRaceAndContinueKeepsTheSavedLevel()
	{
		Play.Start(GD.SCN_STATION, 3);
		// New is expected to start at level 1 whatever was passed to Play.Start, behind a loading
		// screen that lasts just over 2 s.
		Program.Command("click New");
		Assert.NotNull(Play.Find("Loading"));
		Program.Command("wait 2.1");
		Assert.Null(Play.Find("Loading"));
		Assert.Equal("1", Play.Text("Level"));
		Assert.Equal("60", Play.Text("Time"));

		Play.Race(3);
		Assert.Equal("3", Play.Text("Level"));
	}

	[Fact]
	public void ABrokenVaseScoresAndTwoBallsInARowMakeACombo()
	{
		Play.Race();
		Play.Throw(At(Vase(2)));
		Play.Throw(At(Vase(3)));
		// Two vases hit in a row are expected to make the score 3 rather than 2, and Mark3 is
		// expected to show 2.
		Program.Command("wait 0.5");
		Assert.True(Broken(Vase(2)) && Broken(Vase(3)));
		Assert.Equal("3", Play.Text("Score"));
		Assert.Equal("2", Play.Find("Mark3").transform.GetChild(0).renderer.material.mainTexture.name);
	}

	[Fact]
	public void FiveBrokenVasesBringStarsAndNewVases()
	{
		Play.Race();
		// The five vases are kept before the throws, so after the refill the new children can be
		// told from the old by reference.
		GameObject[] old = Enumerable.Range(0, 5).Select(Vase).ToArray();
		foreach (GameObject vase in old)
			Play.Throw(At(vase));
		// The stars are awaited first, then another 0.5 s passes before every holder must show a
		// new, unbroken vase.
		Play.RunUntil(() => Play.Find("Stars").active);
		Assert.True(old.All(Broken));
		Program.Command("wait 0.5");
		Assert.All(Enumerable.Range(0, 5), i => Assert.False(old.Contains(Vase(i)) || Broken(Vase(i))));
	}

	[Fact]
	public void TheRoundEndsByTimeAtTheResultWhichRaisesOrReloadsTheLevel()
	{
		Play.Start(GD.SCN_STATION);
		// The test relies on a GD.mGameTime of 3 so that the round runs out inside the later 4 s
		// wait.
		GD.mGameTime = 3;
		Program.Command("click New");
		Program.Command("wait 2.1");
		Play.Throw(At(Vase(2)));
		Play.Throw(At(Vase(3)));
		Program.Command("wait 4");
		// A score of 3 is expected to fail the stage, keep level 1 stored and leave GD.mScore at
		// 0, while 3 becomes the highest score.
		Assert.True(Play.Find("StageFailed").active && !Play.Find("StageCleared").active);
		Assert.Equal("3", Play.Text("YourScore"));
		Assert.Equal("3", Play.Text("HighestScore"));
		Assert.Equal(0u, GD.mScore);
		Assert.Equal(1, PlayerPrefs.GetInt("Level", 0));

		// With Level 2 and AddScore 1 stored by hand, Continue resumes level 2; one broken vase is
		// expected to clear it and store level 3, and the highest score stays 3.
		PlayerPrefs.SetInt("Level", 2);
		PlayerPrefs.SetInt("AddScore", 1);
		Program.Command("click ToMain");
		Program.Command("click Continue");
		Program.Command("wait 2.1");
		Play.Throw(At(Vase(0)));
		Program.Command("wait 4");
		Assert.True(Play.Find("StageCleared").active);
		Assert.Equal("3", Play.Text("HighestScore"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level", 0));
	}

	static void ToResult()
	{
		Play.Race();
		Play.Throw(At(Vase(0)));
		// The message ends the round at once, and just over 1 s is left for the result screen to
		// appear.
		Play.Find("Race").SendMessage("msgToResult");
		Program.Command("wait 1.1");
	}

	[Fact]
	public void TheResultButtonsSubmitTheScoreAndLeadToTheNextRaceOrTheMenu()
	{
		ToResult();
		// The score is set straight to 7 so that the submitted value can be told from the round's
		// own score.
		GD.mScore = 7;
		Program.Command("click Submit");
		Assert.Equal(7u, AdverManager.mSubmittedScore);
		Program.Command("click Next");
		Program.Command("wait 2.1");
		Assert.Equal("60", Play.Text("Time"));

		ToResult();
		Program.Command("click ToMain");
		Assert.NotNull(Play.Find("Station"));
	}

	[Fact]
	public void TheBackKeyLeavesTheRaceForTheMenuAndQuitsFromTheMenu()
	{
		Play.Race();
		// One back press leaves the race for the menu; a second sets Engine.quit, which
		// Application.Quit raises.
		Program.Command("back");
		Assert.NotNull(Play.Find("Station"));
		Program.Command("back");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ABallIntoTheBombFailsTheRound()
	{
		// Level 6 is the level on which these tests wait for both the bomb and the shell.
		Play.Race(6, 1);
		GameObject bomb = Play.Find("Bomb");
		Play.RunUntil(() => bomb.active);
		Play.Throw(At(bomb));
		Play.RunUntil(() => Play.Find("Result") != null);
		Assert.True(Play.Find("StageFailed").active);
	}

	[Fact]
	public void OnATwoVaseTableTheBombAndTheShellNeverCoverBoth()
	{
		Play.Race(6, 1);
		VaseEmitter emitter = Play.Get<VaseEmitter>("VaseEmitter");
		// With the table cut to two positions and the emitter reset, the wait ends without both
		// objects active at once, which the assertion then requires.
		emitter.vasePoses = emitter.vasePoses.Take(2).ToArray();
		emitter.Reset();
		GameObject bomb = Play.Find("Bomb"), shell = Play.Find("Shell");
		Play.RunUntil(() => bomb.active && shell.active);
		Assert.False(bomb.active && shell.active);
	}

	[Fact]
	public void TheShellTurnsABallBack()
	{
		Play.Race(2);
		GameObject shell = Play.Find("Shell");
		Play.RunUntil(() => shell.active);
		Play.Throw(At(shell));
		// After 0.4 s the last body found, the thrown ball, is expected to move back on z.
		Program.Command("wait 0.4");
		Rigidbody ball = Engine.objects.Select(g => g.rigidbody).Last(r => r != null);
		Assert.True(ball.velocity.z < 0);
	}

	[Fact]
	public void OnABonusLevelABrokenVaseComesBack()
	{
		Play.Race(5);
		GameObject vase = Vase(2);
		Play.Throw(At(vase));
		Program.Command("wait 1");
		Assert.True(Broken(vase));
		// On level 5 the holder gets a second child after the first vase breaks, and that new vase
		// is not broken.
		GameObject back = Play.Find("Vase2").transform.GetChild(1).gameObject;
		Assert.False(Broken(back));
	}

	[Fact]
	public void AButtonPressedOnceCannotFireAgain()
	{
		Play.Start(GD.SCN_STATION);
		GameObject button = Play.Find("New");
		button.SendMessage("OnClick");
		GD.mScore = 5;
		// The second click must leave the GD.mScore of 5 unchanged, and the button's collider is
		// expected to be off after the first.
		button.SendMessage("OnClick");
		Assert.Equal(5u, GD.mScore);
		Assert.False(button.collider.enabled);
	}
}

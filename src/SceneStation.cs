/*
 * Runs the station scene. Start shows the banner and plays random music. Its handlers start a new
 * or continued race, open the leaderboard or more-games page, toggle music and sound, or quit.
 */
using UnityEngine;

public class SceneStation : Scene
{
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		AdverManager.ShowBanner();

		msgPlayMusic(true);
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	protected override void OnEscape()
	{
		msgExitGame(null);
	}

	private void msgNew(Object obj)
	{
		Debug.Log("SceneStation::msgNew");
		if (null != obj)
		{
			UIImageButtonEnabler.EnableImageButton(obj, false);	
		}

		AdverManager.HideBanner();

		// A new game resets the whole score, while continue resets only the continuous score and
		// then calls GD.LoadScore.
		GD.ResetScore();
		LoadLevelByLoadingScreen(GD.SCN_RACE, 2.0f);
	}

	private void msgContinue(Object obj)
	{
		Debug.Log("SceneStation::msgContinue");
		if (null != obj)
		{
			UIImageButtonEnabler.EnableImageButton(obj, false);	
		}

		AdverManager.HideBanner();

		GD.ResetContinuousScore();
		GD.LoadScore();

		LoadLevelByLoadingScreen(GD.SCN_RACE, 2.0f);
	}

	private void msgScore(Object obj)
	{
		Debug.Log("SceneStation::msgScore");
		AdverManager.ShowLeaderboard();
	}

	private void msgMore(Object obj)
	{	
		Debug.Log("SceneStation::msgMore");
		AdverManager.MoreGames();
	}

	private void msgExitGame(Object obj)
	{
		Debug.Log("SceneStation::msgExitGame");
		if (null != obj)
		{
			UIImageButtonEnabler.EnableImageButton(obj, false);	
		}

		// Ads are shut down before quitting; Escape arrives here with a null obj, so no button is
		// disabled.
		AdverManager.DeinitAdver();
		Application.Quit();
	}

	private void msgPlayMusic(bool play)
	{
		BGMManager bgm = GetComponent<BGMManager>();
		if (null != bgm)
		{
			if (play)
			{
				bgm.PlayRandom(true);
			}
			else
			{
				bgm.Stop();
			}
		}
	}

	private void msgPlaySound(bool play)
	{
		// Sound is either full volume 1.0 or muted at 0.
		NGUITools.soundVolume = (play ? 1.0f : 0);
	}	
}

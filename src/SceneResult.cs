/*
 * Shows the outcome of the last race. Start picks the cleared or failed sprite from GD and shows
 * the score. It then updates and displays the highest score and calls GD.UpdateScore. The action
 * buttons stay hidden until msgShowButtons reveals them. The button handlers disable the pressed
 * button, hide the ad banner, and then load the next race or the station, or submit the score.
 */
using UnityEngine;

public class SceneResult : Scene
{
	public UISprite stageCleared;
	public UISprite stageFailed;
	public UILabel yourScore;
	public UILabel highestScore;
	
	public UISprite retryGame;
	public UISprite nextGame;

	public UIImageButton nextBtn;
	public UIImageButton tomainBtn;
	public UIImageButton submitBtn;

	private bool mStageCleared;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();

		BGMManager bgm = GetComponent<BGMManager>();
		if (null != bgm)
		{
			bgm.PlayRandom(true);
		}
		
		mStageCleared = GD.IsStageCleared();

		if (null != stageCleared)
		{
			NGUITools.SetActive(stageCleared.gameObject, mStageCleared);
		}

		if (null != stageFailed)
		{
			NGUITools.SetActive(stageFailed.gameObject, !mStageCleared);
		}

		if (null != yourScore)
		{
			yourScore.text = GD.mScore.ToString();
		}

		ShowButtons(false);

		// The highest score is updated before it is displayed, so a new record shows at once;
		// yourScore was already read before GD.UpdateScore runs.
		GD.UpdateHighestScore();
		
		if (null != highestScore)
		{
			highestScore.text = GD.mHighestScore.ToString();
		}

		GD.UpdateScore();

		AdverManager.ShowBanner();
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	protected override void OnEscape()
	{
		msgToMain(null);
	}

	private void msgNextLevel(Object obj)
	{
		Debug.Log("SceneResult::msgNextLevel");
		if (null != obj)
		{
			UIImageButtonEnabler.EnableImageButton(obj, false);	
		}

		AdverManager.HideBanner();

		GD.ResetContinuousScore();

		LoadLevelByLoadingScreen(GD.SCN_RACE, 2.0f);
	}

	private void msgToMain(Object obj)
	{
		Debug.Log("SceneResult::msgToMain");
		if (null != obj)
		{
			UIImageButtonEnabler.EnableImageButton(obj, false);	
		}
		
		AdverManager.HideBanner();
		LoadLevel(GD.SCN_STATION);
	}

	private void msgSubmitScore(Object obj)
	{
		Debug.Log("SceneResult::msgSubmitScore");
		AdverManager.SubmitScore(GD.GetScore());
	}

	private void msgShowButtons()
	{
		ShowButtons(true);

		if (null != retryGame)
		{
			// Only one of the retry and next sprites is shown, chosen by mStageCleared, so a
			// failed stage shows retryGame; nextBtn calls msgNextLevel, which loads the race scene
			// in either case.
			NGUITools.SetActive(retryGame.gameObject, !mStageCleared);
		}
		
		if (null != nextGame)
		{
			NGUITools.SetActive(nextGame.gameObject, mStageCleared);	
		}
	}
	
	private void ShowButtons(bool show)
	{
		if (null != nextBtn)
		{
			NGUITools.SetActive(nextBtn.gameObject, show);
		}
		
		if (null != tomainBtn)
		{
			NGUITools.SetActive(tomainBtn.gameObject, show);	
		}
		
		if (null != submitBtn)
		{
			NGUITools.SetActive(submitBtn.gameObject, show);
		}
	}
}

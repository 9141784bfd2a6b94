using UnityEngine;

/// <summary>
/// The race's panel: the score, target, level and seconds left, the time bar and the countdown. A
/// press, a drag and a release throw a ball along the drag; a bomb or the end of the time ends the
/// round.
/// </summary>
public class MainPannel : MonoBehaviour
{
	public UILabel scoreLabel;
	public UILabel targetScoreLabel;
	public UILabel levelLabel;
	public UILabel timeLabel;
	public UITweenSprite timeBar;

	/// <summary>
	/// A release nearer than this to the press, in Toucher's units, is a tap and throws nothing.
	/// </summary>
	public float minDragLength = 20.0f;

	private bool mPlaying = false;
	private float mTimeLeft;
	private Vector2 mTouchPos;

	void Update()
	{
		if (!mPlaying)
			return;

		mTimeLeft -= Time.deltaTime;
		ShowTime();
		if (mTimeLeft <= 0)
		{
			mPlaying = false;
			SceneRace.GetSceneRace().gameObject.SendMessage("msgToResult");
			return;
		}

		if (Toucher.IsTouched())
		{
			mTouchPos = Toucher.GetPos();
		}
		else if (Toucher.IsUntouched())
		{
			// Toucher's y grows downward, so a drag up the screen throws toward +z.
			Vector2 drag = Toucher.GetPos() - mTouchPos;
			if (drag.magnitude >= minDragLength)
			{
				Vector3 dir = new Vector3(drag.x, 0, -drag.y).normalized;
				SceneRace.GetSceneRace().gameObject.SendMessage("msgEmitter", dir);
			}
		}
	}

	public void Activated()
	{
		Debug.Log("MainPannel::Activated");
		if (levelLabel != null)
			levelLabel.text = GD.GetLevel().ToString();
		if (targetScoreLabel != null)
			targetScoreLabel.text = GD.mTargetScore.ToString();
		msgUpdateScore();

		if (timeBar != null)
			UITweenSprite.Begin(timeBar.gameObject, GD.mGameTime, timeBar.mFrSprite);

		mTimeLeft = GD.mGameTime;
		ShowTime();
		mPlaying = true;
	}

	void ShowTime()
	{
		if (timeLabel != null)
			timeLabel.text = (mTimeLeft > 0 ? Mathf.CeilToInt(mTimeLeft) : 0).ToString();
	}

	void msgUpdateScore()
	{
		Debug.Log("MainPannel::msgUpdateScore");
		if (scoreLabel != null)
			scoreLabel.text = GD.GetScore().ToString();
	}

	/// <summary>
	/// A bomb fails the stage: the countdown and throwing stop, and the result follows once the
	/// one-second explosion is over.
	/// </summary>
	void msgBomb()
	{
		Debug.Log("MainPannel::msgBomb");
		mPlaying = false;
		SceneRace sceneRace = SceneRace.GetSceneRace();
		sceneRace.mMsgQueue.Add(new MsgElement(1.0f, sceneRace.gameObject, "msgToResult"));
	}
}

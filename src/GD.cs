/*
 * Holds game-wide settings and progress in static fields, stores them through PlayerPrefs, and
 * applies the level rules. Only the first Load call does any work. After a round, UpdateScore
 * either advances the level or rolls level and score back to their saved values, then passes them
 * to SaveScore. BreakVase adds score with a combo bonus, and the level checks choose bonus, shell
 * and bomb rounds.
 */
using UnityEngine;

public class GD : MonoBehaviour {
	public static string SCN_LOGO = "scnLogo";
	public static string SCN_LOADING = "scnLoading";
	public static string SCN_STATION = "scnStation";
	public static string SCN_RESULT = "scnResult";
	public static string SCN_RACE = "scnRace";

	public static int mVer = 100;
	public static bool mSound = true;
	public static bool mMusic = true;
	public static bool mESound = true;

	public static uint mLevel = 1;
	public static uint mScore = 0;
	public static float mGameTime = 60.0f;

	public static uint mTargetScore = 20;
	public static uint mAddScore = 0;
	public static uint mContinuousScore = 0;
	public static uint mHighestScore = 0;

	public static int mBallIndex = 0;
	public static bool mBomb = false;

	public static uint mBonusLevelMod = 5;

	private static bool mInited;
	private static Language mLanguage;

	//preference key
	private static string KEY_VER = "Ver";
	private static string KEY_SOUND = "Sound";
	private static string KEY_MUSIC = "Music";
	private static string KEY_ESOUND = "ESound";

	private static string KEY_LEVEL = "Level";
	private static string KEY_SCORE = "Score";
	private static string KEY_ADDSCORE = "AddScore";
	private static string KEY_HIGHESTSCORE = "HighestScore";

	public static Language GetLang()
	{
		// Until Load sets mInited, the system language is read again on every call; after that,
		// the cached value is returned.
		if(!mInited)
		{
			mLanguage = Application.systemLanguage == SystemLanguage.Chinese ? Language.LANGUAGE_CHINESE : Language.LANGUAGE_ENGLISH;
		}
		return mLanguage;
	}

	public static void UpdateRecords()
	{
		Save();
	}

	//////////////////////////////////////////////////
	public static void Load()
	{
		if(mInited)
			return;

		GetLang();

		mVer = PlayerPrefs.GetInt(KEY_VER, mVer);
		// Booleans are stored as 1 or 0 and default to on when no key exists.
		mSound = PlayerPrefs.GetInt(KEY_SOUND, 1) > 0;
		mMusic = PlayerPrefs.GetInt(KEY_MUSIC, 1) > 0;
		mESound = PlayerPrefs.GetInt(KEY_ESOUND, 1) > 0;

		LoadScore();

		mInited = true;
	}

	public static void LoadScore()
	{
		mLevel = (uint)PlayerPrefs.GetInt(KEY_LEVEL, 1);
		mScore = (uint)PlayerPrefs.GetInt(KEY_SCORE, 0);
		mAddScore = (uint)PlayerPrefs.GetInt(KEY_ADDSCORE, 0);
		mHighestScore = (uint)PlayerPrefs.GetInt(KEY_HIGHESTSCORE, 0);

		// The target comes from saved values: level 3 with score 45 and add-score 40 gives a
		// target of 85.
		if(mLevel <= 1)
			mTargetScore = 20;
		else
			mTargetScore = mAddScore + mScore;
	}
	
	public static void Save()
	{
		PlayerPrefs.SetInt(KEY_VER, mVer);

		PlayerPrefs.SetInt(KEY_SOUND, mSound ? 1 : 0);
		PlayerPrefs.SetInt(KEY_MUSIC, mMusic ? 1 : 0);
		PlayerPrefs.SetInt(KEY_ESOUND, mESound ? 1 : 0);

		SaveScore();

		// SaveScore on its own only sets the keys; this call writes them out.
		PlayerPrefs.Save();
	}

	public static void SaveScore()
	{
		PlayerPrefs.SetInt(KEY_LEVEL, (int)mLevel);
		PlayerPrefs.SetInt(KEY_SCORE, (int)mScore);
		PlayerPrefs.SetInt(KEY_ADDSCORE, (int)mAddScore);
		PlayerPrefs.SetInt(KEY_HIGHESTSCORE, (int)mHighestScore);
	}

	public static bool IsBonusLevel()
	{
		// Every fifth level is a bonus level, for example 5, 10 and 15.
		return mLevel % mBonusLevelMod == 0;
	}

	public static bool IsBombLevel()
	{
		// Bombs start at level 6 and shells at level 2, and neither appears on bonus levels.
		return !IsBonusLevel() && mLevel >= 6;
	}

	public static float GetBombDelay()
	{
		return Random.Range(3.0f, 10.0f);
	}
	
	public static float GetBombDuration()
	{
		return Random.Range(10.0f, 15.0f);
	}

	public static bool IsShellLevel()
	{
		return !IsBonusLevel() && mLevel >= 2;
	}

	public static float GetShellDelay()
	{
		return Random.Range(2.0f, 8.0f);
	}
	
	public static float GetShellDuration()
	{
		return Random.Range(6.0f, 10.0f);
	}

	public static bool IsStageCleared()
	{
		return mScore >= mTargetScore && !mBomb;
	}

	public static void UpdateHighestScore()
	{
		if(mScore > mHighestScore)
			mHighestScore = mScore;
	}
	
	public static void UpdateScore()
	{
		UpdateHighestScore();

		if(IsStageCleared())
		{
			UpdateLevel();
		}else{
			// A failed round returns level and score to their last saved values; the best stays.
			uint highestScore = mHighestScore;
			LoadScore();
			mHighestScore = highestScore;
		}
		
		SaveScore();
	}

	public static void UpdateLevel()
	{
		mLevel++;

		if(!IsBonusLevel())
		{
			// The increment grows by 20 through level 6, then by 10. From level 1 with score 22
			// and add-score 0, the next target is 42. On bonus levels the add-score and target
			// keep their previous values.
			if(mLevel <= 6)
				mAddScore += 20;
			else
				mAddScore += 10;
			mTargetScore = mScore + mAddScore;
		}
	}
	
	public static void ResetScore()
	{
		Debug.Log("ResetScore");

		mScore = 0;
		mLevel = 1;
		mTargetScore = 20;
		mAddScore = 0;

		ResetContinuousScore();
		SaveScore();
	}

	public static void ResetContinuousScore()
	{
		mContinuousScore = 0;
		mBallIndex = 0;
		mBomb = false;
	}

	public static void BreakVase(int pos, int ball_index)
	{
		// A ball index one above the previous one extends the combo, and any other index restarts
		// it at 1. So indices 1, 2, 3 then 5 add 1, 2, 3 then 1 points.
		if(ball_index == mBallIndex+1)
			mContinuousScore++;
		else
			mContinuousScore = 1;

		mBallIndex = ball_index;

		mScore += mContinuousScore;
	}

	public static uint GetContinuousScore()
	{
		return mContinuousScore;
	}

	public static uint GetScore()
	{
		return mScore;
	}

	public static uint GetLevel()
	{
		return mLevel;
	}
}

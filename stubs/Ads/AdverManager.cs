// Plain stand-in for the ad and leaderboard services behind AdverManager: it shows no ads and
// reaches no leaderboard; it logs each call and keeps whether the banner shows and the last score.
using UnityEngine;

public static class AdverManager
{
	public static bool mBannerShown;
	public static uint mSubmittedScore;

	public static void InitAdver() { Debug.Log("AdverManager::InitAdver"); }
	public static void DeinitAdver() { Debug.Log("AdverManager::DeinitAdver"); }
	public static void ShowLeaderboard() { Debug.Log("AdverManager::ShowLeaderboard"); }
	public static void MoreGames() { Debug.Log("AdverManager::MoreGames"); }

	public static void ShowBanner()
	{
		Debug.Log("AdverManager::ShowBanner");
		mBannerShown = true;
	}

	public static void HideBanner()
	{
		Debug.Log("AdverManager::HideBanner");
		mBannerShown = false;
	}

	public static void SubmitScore(uint score)
	{
		Debug.Log("AdverManager::SubmitScore " + score);
		mSubmittedScore = score;
	}
}

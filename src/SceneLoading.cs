using UnityEngine;

/// <summary>
/// The loading screen. It stays while the target scene loads behind it, then activates the race
/// once its seconds have passed and goes away.
/// </summary>
public class SceneLoading : MonoBehaviour
{
	private static string mTargetScene;
	private static float mSeconds;
	private float mStartTime;

	public static void LoadScreen(string _scnName, float _time)
	{
		Debug.Log("SceneLoading::LoadScreen");
		mTargetScene = _scnName;
		mSeconds = _time;
		Application.LoadLevel(GD.SCN_LOADING);
	}

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		mStartTime = Time.time;
		Application.LoadLevel(mTargetScene);
	}

	void Update()
	{
		if (Time.time - mStartTime >= mSeconds)
		{
			// Returns quietly when the target is not the race.
			SceneRace.Activated();
			Destroy(gameObject);
		}
	}
}

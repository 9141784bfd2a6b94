/*
 * Drives the race scene. Start stores this object's GameObject in a static field, so the static
 * Activated and GetSceneRace can reach the live instance. Activated restarts the music, panel,
 * vase emitter and banner. The message handlers hide the banner before loading the station or
 * result scene, or pass a direction to the ball emitter.
 */
using UnityEngine;

public class SceneRace : Scene
{
	public BallEmitter ballEmitter;
	public VaseEmitter vaseEmitter;
	public MainPannel mainPanel;

	/// <summary>
	/// Set in Start; until then Activated does nothing and GetSceneRace returns null.
	/// </summary>
	private static GameObject mSceneRace;
	public static string mBallTagName = "BilliardBall";

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();

		mSceneRace = this.gameObject;
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	protected override void OnEscape()
	{
		// Escape goes back to the station with no button to disable.
		msgToMain(null);
	}
	
	public static void Activated()
	{
		if (null == mSceneRace)
		{
			return;
		}

		BGMManager bgm = mSceneRace.GetComponent<BGMManager>();
		if (null != bgm)
		{
			bgm.PlayRandom(true);
		}

		SceneRace sceneRace = GetSceneRace();
		if (null != sceneRace)
		{
			if (null != sceneRace.mainPanel)
			{
				sceneRace.mainPanel.Activated();
			}
			
			if (null != sceneRace.vaseEmitter)
			{
				sceneRace.vaseEmitter.Activated();
			}

			AdverManager.ShowBanner();
		}
	}

	public static SceneRace GetSceneRace()
	{
		if (null == mSceneRace)
		{
			return null;
		}

		return mSceneRace.GetComponent<SceneRace>();
	}

	private void msgToMain(Object obj)
	{
		Debug.Log("SceneRace::msgToMain");

		if (null != obj)
		{
			UIImageButtonEnabler.EnableImageButton(obj, false);
		}

		AdverManager.HideBanner();
		LoadLevel(GD.SCN_STATION);
	}

	private void msgToResult()
	{
		Debug.Log("SceneRace::msgToResult");

		AdverManager.HideBanner();
		LoadLevel(GD.SCN_RESULT);
	}

	private void msgEmitter(Vector3 dir)
	{
		Debug.Log("SceneRace::msgEmitter");
		
		if (null != ballEmitter)
		{
			ballEmitter.Emit(dir);
		}
	}
}

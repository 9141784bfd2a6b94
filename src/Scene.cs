/*
 * Base behaviour for every game scene. On Start it creates the message queue, keeps the screen
 * awake, sets up ads and loads GD. Each frame it handles Escape, pumps the queue and forces
 * periodic garbage collection.
 */
using UnityEngine;

public class Scene : MonoBehaviour
{
	public MsgQueue mMsgQueue;

	// Use this for initialization
	protected virtual void Start () 
	{
		mMsgQueue = new MsgQueue();
		// The screen stays on in every scene.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		AdverManager.InitAdver();

		GD.Load();
		System.GC.Collect();
	}
	
	// Update is called once per frame
	protected virtual void Update () 
	{
		// Escape is only checked on Android, where the Back key reports as Escape, and in the
		// Windows editor.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if ( Input.GetKeyDown( KeyCode.Escape ) )
			{
				OnEscape();
			}
		}

		mMsgQueue.Update();
		// Every 20th frame forces a full collection, which is three collections a second at 60
		// fps.
		if (Time.frameCount % 20 == 0)
		{
			System.GC.Collect();	
		}
	}

	/// <summary>
	/// Empty here, so Escape does nothing unless a subclass overrides this.
	/// </summary>
	protected virtual void OnEscape()
	{

	}

	public void LoadLevel(string _scnName)
	{
		Debug.Log("Scene::LoadLevel");
		Application.LoadLevel(_scnName);
	}

	public void LoadLevelByLoadingScreen(string _scnName, float _time)
	{
		Debug.Log("Scene::LoadLevelByLoadingScreen");
		SceneLoading.LoadScreen(_scnName, _time);
	}

	public void msgLoadLevel(string _scnName)
	{
		Debug.Log("Scene::msgLoadLevel");
		Application.LoadLevel(_scnName);
	}

	public void msgLoadLevelByLoadingScreen(string _param)
	{
		Debug.Log("Scene::msgLoadLevelByLoadingScreen");
		
		// _param packs the scene name and the delay as "name^seconds", so "Race^2.0" gives scene
		// Race and 2.0 seconds; without a '^', paramList[1] throws.
		string[] paramList = _param.Split('^');		
		string _scnName = paramList[0];
		float _time = float.Parse(paramList[1]);

		SceneLoading.LoadScreen(_scnName, _time);
	}
}

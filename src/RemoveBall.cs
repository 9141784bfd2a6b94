using UnityEngine;

public class RemoveBall : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any ball entering this trigger is removed together with its shadow.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if ( other == null ) {
			return;
		}
			
		if ( other.tag == SceneRace.mBallTagName ) {
			SceneRace sceneRace = SceneRace.GetSceneRace();
			sceneRace.ballEmitter.DestroyBall(other.gameObject);
		}
	}
}

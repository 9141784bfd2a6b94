/*
 * When a ball hits it, removes the ball through the ball emitter, plays the explosion sprite for
 * one second, hides the bomb model and tells the vase emitter. It stays exploding, as IsBombing
 * reports, until msgReset restores it.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	public Sprite spriteExplosion;
	public GameObject bombObject;
	private bool mBomb = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void msgReset() {
		Debug.Log("Bomb::msgReset");
		
		if (spriteExplosion != null ) {
			// Sprite.StopAnimation deactivates the explosion object, so it stays hidden until the
			// next explosion.
			spriteExplosion.StopAnimation();
		}
		
		if ( bombObject != null ) {
			bombObject.SetActiveRecursively(true);
		}
		
		mBomb = false;
	}
	
	void msgExplode(Collider other) {
		// Hits are dropped while this component is disabled, when no collider is given, or when it
		// is not tagged as a ball.
		if ( enabled == false )
			return;
		
		if ( other == null )
			return;
		
		if ( other.tag != SceneRace.mBallTagName )
			return;
		
		Debug.Log("Bomb::msgExplode");
		// Stays true until msgReset; VaseEmitter.msgMakeBomb does nothing while it is set.
		mBomb = true;
		
		SceneRace sceneRace = SceneRace.GetSceneRace();
		sceneRace.ballEmitter.DestroyBall(other.gameObject);
			
		if ( spriteExplosion != null ) {
			spriteExplosion.gameObject.SetActiveRecursively(true);
			spriteExplosion.PlayAnimation(1.0f);
		}
			
		if ( bombObject != null ) {
			bombObject.SetActiveRecursively(false);
		}
		
		if ( SceneRace.GetSceneRace().vaseEmitter != null ) {
			SceneRace.GetSceneRace().vaseEmitter.SendMessage("msgBomb", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public bool IsBombing() {
		return mBomb;
	}
}

/*
 * A vase that reacts to balls through three messages, each ignored when the component is disabled,
 * the collider is missing or it is not tagged as a ball. Left and right hits play a shake on the
 * 2D object and report a shake to the vase emitter. A break hit scores through GD, swaps the 2D
 * object for the 3D one playing its break animation, and reports the position to the emitter. Once
 * broken, the vase ignores further hits.
 */
using UnityEngine;

public class Vase : MonoBehaviour {
	public GameObject obj3D;
	public GameObject obj2D;
	
	enum VaseState {
		VS_NONE = 0,
		VS_LEFT = 1,
		VS_RIGHT = 2,
		VS_BREAK = 3
	};
	
	private VaseState mState = VaseState.VS_NONE;
	
	/// <summary>
	/// Set by VaseEmitter.CreateVase to this vase's slot index and sent back with each shake and
	/// break report; it is -1 until then.
	/// </summary>
	[HideInInspector]
	public int mVasePos = -1;
	// Use this for initialization
	void Start () {
		if ( null == obj2D ) {
			Debug.LogError("2d object is null");
		}
		
		if ( null == obj3D ) {
			Debug.LogError("3d object is null");
		}
		obj3D.SetActiveRecursively(false);
		obj2D.SetActiveRecursively(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void msgBreak(Collider other) {
		// VaseEmitter disables this component while a bomb or shell covers the vase, which makes
		// all three handlers return here.
		if ( enabled == false )
			return;
		
		if ( other == null )
			return;
		
		if ( other.tag != SceneRace.mBallTagName )
			return;
		
		Debug.Log("Vase::msgBreak");
		
		// The VS_BREAK check makes a break count once; a later ball hitting the broken vase does
		// nothing.
		if ( mState != VaseState.VS_BREAK ) {
			BilliardBall billiardBall = other.gameObject.GetComponent<BilliardBall>();
			SceneRace sceneRace = SceneRace.GetSceneRace();
			// Scoring needs the ball's number, so a ball-tagged object without BilliardBall breaks
			// the vase but scores nothing.
			if ( billiardBall != null ) {
				GD.BreakVase(mVasePos, billiardBall.mBallNumber);
				if ( sceneRace.mainPanel != null ) {
					sceneRace.mainPanel.SendMessage("msgUpdateScore", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			
			// Any shake in progress is stopped before the 2D object is hidden and the 3D break
			// animation takes over.
			if ( obj2D.animation.isPlaying ) {
				obj2D.animation.Stop();
			}
			
			
			obj3D.SetActiveRecursively(true);
			obj2D.SetActiveRecursively(false);
			obj3D.animation.Play("aniBreak");
			mState = VaseState.VS_BREAK;
			
			if ( sceneRace.vaseEmitter != null ) {
				sceneRace.vaseEmitter.SendMessage("msgBreak", mVasePos, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void msgRight(Collider other) {
		if ( enabled == false )
			return;
		
		if ( other == null )
			return;
		
		if ( other.tag != SceneRace.mBallTagName )
			return;
		
		Debug.Log("Vase::msgRight");
		
		// A shake is not started while another 2D animation is still playing, so rapid hits give a
		// single shake and a single shake sound.
		if ( mState != VaseState.VS_BREAK &&
			!obj2D.animation.isPlaying ) {
			obj2D.animation.Play("aniRight");
			if ( SceneRace.GetSceneRace().vaseEmitter != null  ) {
				SceneRace.GetSceneRace().vaseEmitter.SendMessage("msgShake", mVasePos, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void msgLeft(Collider other) {
		if ( enabled == false )
			return;
		
		if ( other == null )
			return;
		
		if ( other.tag != SceneRace.mBallTagName )
			return;
		
		Debug.Log("Vase::msgLeft");
		if ( mState != VaseState.VS_BREAK &&
			!obj2D.animation.isPlaying) {
			obj2D.animation.Play("aniLeft");
			if ( SceneRace.GetSceneRace().vaseEmitter != null ) {
				SceneRace.GetSceneRace().vaseEmitter.SendMessage("msgShake", mVasePos, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

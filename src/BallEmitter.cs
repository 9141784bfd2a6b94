/*
 * Picks one ball prefab at random at start and parks an inert copy of it at the emitter. Emit then
 * launches live copies of that same prefab, each with a running number, a spin and an optional
 * shadow, and DestroyBall removes a ball together with its shadow.
 */
using UnityEngine;

public class BallEmitter : MonoBehaviour {
	public GameObject[]	billiardBalls;
	public float power;
	
	public GameObject shadowBall;
	public float shadowHeight;
	
	private int mIndex;
	private GameObject mBilliardBall;
	/// <summary>
	/// Incremented after each Emit, so balls are numbered 0, 1, 2 in firing order; Vase passes this
	/// number to GD when scoring a break.
	/// </summary>
	private int mBallNumber = 0;
	// Use this for initialization
	void Start () {
		DecideIndex();
		mBilliardBall = billiardBalls[mIndex];
		GameObject obj = (GameObject)Instantiate(mBilliardBall);
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		// The preview copy has gravity off and its collider disabled, so it stays at the emitter
		// and cannot hit anything.
		if ( obj.rigidbody != null ) {
			obj.rigidbody.useGravity = false;
		}
		
		if ( obj.collider != null ) {
			obj.collider.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void DecideIndex() {
		if ( billiardBalls.Length == 0 ) {
			Debug.LogError("You don't have a BilliardBall");
		}
		// Float Random.Range can return its maximum, so with 3 prefabs the cast yields 0 to 3; the
		// check below folds 3 back to 0.
		mIndex = (int)Random.Range(0.0f, billiardBalls.Length);
		if ( mIndex >= billiardBalls.Length ) {
			mIndex = 0;
		}
	}
	
	public void Emit(Vector3 dir) {
		GameObject obj = (GameObject)Instantiate(mBilliardBall, transform.position, transform.rotation);
		
		BilliardBall billiardBall = obj.GetComponent<BilliardBall>();
		if ( billiardBall != null ) {
			billiardBall.mRotSpeed = 360;
			billiardBall.mBallNumber = mBallNumber++;
			if ( shadowBall != null ) {
				Vector3 pos = transform.position;
				// The shadow starts shadowHeight above the emitter; BilliardBall then moves only
				// its x and z to follow the ball.
				pos.y += shadowHeight;
				
				billiardBall.mShadow = (GameObject)Instantiate(shadowBall, pos, transform.rotation);
			}
		}
		if ( obj.rigidbody != null ) {
			obj.rigidbody.AddForce(dir * power);
		}
		
		ESound.PlayESound(gameObject);
	}
	
	public void DestroyBall(GameObject obj) {
		// A null object is ignored; the shadow is found through the ball's BilliardBall component,
		// so it is destroyed before the ball.
		if ( obj != null ) {
			BilliardBall billiardBall = obj.GetComponent<BilliardBall>();
			if (billiardBall && (billiardBall.mShadow != null)) {
				DestroyObject(billiardBall.mShadow);
			}
			
			DestroyObject(obj);
		}
	}
}

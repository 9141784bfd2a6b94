/*
 * Spins a ball about mRotAxis at mRotSpeed degrees per second and, each frame, copies the ball's x
 * and z to its shadow while leaving the shadow's height as it is.
 */
using UnityEngine;

public class BilliardBall : MonoBehaviour {
	[HideInInspector]
	public int mBallNumber = 0;
	[HideInInspector]
	public GameObject mShadow;
	
	public float mRotSpeed = 180;
	public Vector3 mRotAxis = Vector3.right;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(mRotAxis, mRotSpeed * Time.deltaTime);
		if ( mShadow != null ) {
			Vector3 mypos = transform.localPosition;
			Vector3 temppos = mShadow.transform.localPosition;
			temppos.x = mypos.x;
			temppos.z = mypos.z;
			mShadow.transform.localPosition = temppos;
		}
	}
}

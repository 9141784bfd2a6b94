/*
 * Bounces a ball that touches it and flashes a texture animation on renderObj. msgReflect cancels
 * the ball's velocity, pushes it along refletVector times power and tells the vase emitter, which
 * plays the shell sound. PlayAnimation starts a timed or looping cycle of textures that Update
 * advances at mFramePerSec.
 */
using UnityEngine;

public class Shell : MonoBehaviour {
	public float power;
	public GameObject renderObj;
	public Texture[] mTextures;
	public int mFramePerSec;
	public Vector3 refletVector = Vector3.zero;
	private float mUpdateTime;
	private float mAccumTimeAfterUpdate = 0;
	
	private int mCurrentFrame = -1;
	private float mTime;
	private bool mPlaying =false;
	private bool mLoop = false;
	// Use this for initialization
	void Start () {
		// Seconds per frame, for example 10 fps gives 0.1; a rate of 0 gives infinity, so frames
		// never advance.
		mUpdateTime = 1.0f / mFramePerSec;
		StopAnimation();
	}
	
	// Update is called once per frame
	void Update () {
		if ( mPlaying ) {
			// A negative play time means loop; otherwise the remaining time counts down, and when
			// it runs out the animation stops and no frame step is taken.
			if ( mLoop == false ) {
				mTime -= Time.deltaTime;
				if ( mTime <= 0 ) {
					StopAnimation();
					return;
				}
			}
			mAccumTimeAfterUpdate += Time.deltaTime;
        	if ( mAccumTimeAfterUpdate >= mUpdateTime ) {
            	UpdateTexture();
            	// Reset to zero rather than reduced, so any time beyond one frame is dropped.
            	mAccumTimeAfterUpdate = 0.0f;
        	}
		}
	}
	
	void msgReflect(Collider other) {
		if ( other == null )
			return;
		
		if ( other.tag != SceneRace.mBallTagName )
			return;
		Debug.Log("Shell::msgReflect");
		PlayAnimation(0.2f);
		if ( other.gameObject.rigidbody != null ) {
			// Velocity is cleared first, so the ball leaves along refletVector whatever direction
			// it came from.
			other.gameObject.rigidbody.velocity = Vector3.zero;
			other.gameObject.rigidbody.AddForce(refletVector * power);
			other.gameObject.rigidbody.mass = 1.0f;
		}
		
		if ( SceneRace.GetSceneRace().vaseEmitter != null ) {
			SceneRace.GetSceneRace().vaseEmitter.SendMessage("msgShell", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void msgReset() {
		Debug.Log("Shell::msgReset");
		StopAnimation();
	}
	
	void UpdateTexture() {
		
		if(mTextures.Length <= 0) {
            return;
        }

        // Advances before drawing, so starting from -1 shows frame 0, and stepping past the last
        // frame wraps to 0.
        mCurrentFrame = mCurrentFrame + 1;

        if (mCurrentFrame >= mTextures.Length) {
            mCurrentFrame = 0;
        }
        if(renderObj.renderer.material != null) {
            renderObj.renderer.material.SetTexture("_MainTex",mTextures[mCurrentFrame]);
        }
	}
	
	public void PlayAnimation(float f_time) {
        mPlaying = true;
        mTime = f_time;
        mLoop = (f_time < 0);
		
        // Set to -1 so that the UpdateTexture call below shows the first texture at once.
        mCurrentFrame = -1;
        mAccumTimeAfterUpdate = 0.0f;

        UpdateTexture();
    }

    public bool IsPlaying() {
        return mPlaying;
    }

    public void StopAnimation(){
        // Because UpdateTexture increments before drawing, this leaves frame 1 showing, or frame 0
        // when there is only one texture.
        mCurrentFrame = 0;
        UpdateTexture();
        
        mPlaying =false;
    }
}

/*
 * Plays a flip-book of textures on this object's own renderer and keeps the object visible only
 * while it plays. PlayAnimation activates the object and draws the first frame, Update advances
 * frames at mFramePerSec, and StopAnimation deactivates the object. Start calls StopAnimation, so
 * the sprite begins hidden.
 */
using UnityEngine;

public class Sprite : MonoBehaviour {
	
	public Texture[] mTextures;
	public int mFramePerSec;
	
	private float mUpdateTime;
	private float mAccumTimeAfterUpdate = 0;
	
	private float mTime;
	private bool mPlaying;
	private bool mLoop;
	private int mCurrentFrame = -1;
	
	// Use this for initialization
	void Start () {
		mUpdateTime = 1.0f / mFramePerSec;
		StopAnimation();
	}
	
	// Update is called once per frame
	void Update () {
		if ( mPlaying ) {
			// For a non-negative time the animation counts down and stops; for example, Bomb's
			// PlayAnimation(1.0f) shows the explosion for about one second.
			if ( mLoop == false ) {
				mTime -= Time.deltaTime;
				if ( mTime <= 0 ) {
					StopAnimation();
				}
			}
			
			mAccumTimeAfterUpdate += Time.deltaTime;
        	if ( mAccumTimeAfterUpdate >= mUpdateTime ) {
            	UpdateTexture();
            	mAccumTimeAfterUpdate = 0.0f;
        	}
		}
	}
	
	void UpdateTexture() {
		
		if(mTextures.Length <= 0) {
            return;
        }

        // Increments before drawing; from -1 the first call shows frame 0, and stepping past the
        // last frame wraps to 0.
        mCurrentFrame = mCurrentFrame + 1;

        if (mCurrentFrame >= mTextures.Length) {
            mCurrentFrame = 0;
        }
        if( gameObject.renderer.material != null) {
            gameObject.renderer.material.SetTexture("_MainTex",mTextures[mCurrentFrame]);
        }
    }

    public void PlayAnimation(float f_time) {
		gameObject.SetActiveRecursively(true);
        mPlaying = true;
        mTime = f_time;
        mLoop =(f_time < 0);
		
        mCurrentFrame = -1;
        mAccumTimeAfterUpdate = 0.0f;

        UpdateTexture();
    }

    public bool IsPlaying() {
        return mPlaying;
    }

    public void StopAnimation(){
        // Deactivating the whole object hides the sprite; mCurrentFrame is left as it is, because
        // PlayAnimation resets it.
        gameObject.SetActiveRecursively(false);
        mPlaying =false;
    }
}

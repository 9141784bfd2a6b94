/*
 * Runs the row of vases. It fills each position with a randomly chosen vase prefab, records for
 * each position whether a live vase stands there, and reacts to messages from vases, the bomb and
 * the shell. Bomb and shell each cycle through make and hide steps scheduled on the scene's
 * message queue, and while one covers a position the vase there is disabled. A break updates the
 * combo mark and effects, then either rebuilds the position on bonus levels or, once no vase is
 * live, plays the star effect and resets the row.
 */
using UnityEngine;
using System.Collections;

public class VaseEmitter : MonoBehaviour {
	public GameObject[]	vaseLists;
	public Transform[]	vasePoses;
	/// <summary>
	/// Indexed by vase position; the bomb and the shell are both moved to the entry for the
	/// position they cover.
	/// </summary>
	public Transform[]	shellPoses;
	/// <summary>
	/// Indexed by vase position; msgBreak shows the combo count on the mark at the broken vase's
	/// slot.
	/// </summary>
	public Mark[]	markEffects;
	public GameObject goodEffect;
	public GameObject perfectEffect;
	public GameObject stars;
	public GameObject[]	starLists;
	public Bomb 	bombObj;
	public Shell	shellObj;
	
	public AudioClip audioBreakClip;
	public AudioClip audioShakeClip;
	public AudioClip audioBombClip;
	public AudioClip audioShellClip;
	
	/// <summary>
	/// Parallel lists with one entry per vase position; a position with no transform has no vase and
	/// counts as broken. mTempVases holds a replaced vase that may still be breaking after Refresh.
	/// </summary>
	private ArrayList mVaseIndex = null;
	private ArrayList mVases = null;
	/// <summary>
	/// True while the position holds an unbroken vase; msgBreak clears it, and Refresh or Reset
	/// sets it again.
	/// </summary>
	private ArrayList mVaseStates = null;
	private ArrayList mTempVases = null;
	
	
	/// <summary>
	/// The position the bomb currently covers, or -1 when it is not placed; mShellPos works the
	/// same way for the shell.
	/// </summary>
	private int mBombPos = -1;
	private int mShellPos = -1;
	
	// Use this for initialization
	void Start () {
		if ( vaseLists.Length == 0 ) {
			Debug.LogError("You have not any Vase");
		}
		
		if ( vasePoses.Length == 0 ) {
			Debug.LogError("You have not any Vase position");
		}
		
		
		if ( markEffects.Length < vasePoses.Length ) {
			Debug.LogError("Mark effect length is less than Vase poses");
		}
		
		if ( shellPoses.Length < vasePoses.Length ) {
			Debug.LogError("Shell position length is less than Vase poses");
		}
		
		// The lists must exist before Reset, which walks mVases.
		mVaseIndex = new ArrayList();
		mVases = new ArrayList();
		mVaseStates = new ArrayList();
		mTempVases = new ArrayList();
		
		// Both hazards start hidden; Activated starts their cycles on bomb and shell levels.
		bombObj.gameObject.SetActiveRecursively(false);
		shellObj.gameObject.SetActiveRecursively(false);
		Reset();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Activated() {
		Debug.Log ("VaseEmitter::Activated");
		if ( GD.IsBombLevel() ) {
			// Hiding with send set queues the first msgMakeBomb after GD.GetBombDelay, which
			// starts the repeating bomb cycle.
			msgHideBomb(true);
		}
		
		if ( GD.IsShellLevel() ) {
			msgHideShell(true);
		}
	}
	
	public void Reset() {
		// Old vases, and any replaced vase still held in mTempVases, are destroyed before the
		// lists are rebuilt.
		for ( int i = 0 ; i < mVases.Count ; ++i ) {
			DestroyObject((GameObject)mVases[i]);
			if ( null != (GameObject)mTempVases[i] ) {
				DestroyObject((GameObject)mTempVases[i]);
			}
		}
		
		mVases.Clear();
		mVaseStates.Clear();
		mVaseIndex.Clear();
		mTempVases.Clear();
		
		// An entry is added for every position, empty ones included, so list index i always
		// matches vasePoses[i].
		for ( int i = 0 ; i < vasePoses.Length ; ++i ) {
			if ( vasePoses[i] != null ) {
				// Float Random.Range may return its maximum, so the cast can equal the length;
				// that case falls back to prefab 0.
				int idx = (int)Random.Range(0.0f, vaseLists.Length);
				if ( idx >= vaseLists.Length ) {
					idx = 0;
				}
				
				mVaseIndex.Add(idx);
				mVases.Add(CreateVase(i, idx));
				mVaseStates.Add(true);
				mTempVases.Add(null);
			} else {
				mVaseIndex.Add(0);
				mVases.Add(null);
				mVaseStates.Add(false);
				mTempVases.Add(null);
			}
		}
		
	}
	
	public void Refresh(int pos) {
		if ( pos < 0 || (pos >= mVaseIndex.Count) ) {
			return;
		}
		
		int idx = (int)mVaseIndex[pos];
		if ( idx >= vaseLists.Length )
			return;
		
		// Only one replaced vase is kept per position, so an older one still held is destroyed
		// now.
		if ( null != (GameObject)mTempVases[pos]) {
			DestroyObject((GameObject)mTempVases[pos]);
		}
		
		// The old object stays in the scene until the next Refresh or Reset at this position
		// destroys it.
		mTempVases[pos] = mVases[pos];
			
		mVases[pos] = CreateVase(pos, idx);
		// Marks the position live again, so GetEmptyPos and CheckPoses count it.
		mVaseStates[pos] = true;
	}
	
	GameObject CreateVase(int pos, int index) {
		GameObject obj = (GameObject)Instantiate(vaseLists[index]);
		obj.transform.parent = vasePoses[pos];
		obj.transform.localPosition = Vector3.zero;
		
		Vase vase = obj.GetComponent<Vase>();
		if ( null != vase ) {
			// The vase reports this index with its break and shake messages, which is how msgBreak
			// knows which entries to update.
			vase.mVasePos = pos;
		}
		
		// mBombPos and mShellPos survive Reset and Refresh, so a vase created under a placed
		// hazard starts disabled, like one that was already there when the hazard arrived.
		if ( ( pos == mBombPos ) || ( pos == mShellPos ) ) {
			EnableVase(obj, false);
		}
		return obj;
	}
	
	void EnableVase(GameObject obj, bool enable) {
		if ( null == obj )
			return;
		Vase vase = obj.GetComponent<Vase>();
		if ( null != vase ) {
			vase.enabled = enable;
		}
	}
	
	void msgMakeBomb() {
		Debug.Log ("VaseEmitter::msgMakeBomb");
		// Nothing happens while the bomb reports it is exploding; otherwise the bomb is shown,
		// reset and placed.
		if ( (null != bombObj) && !bombObj.IsBombing() ) {
			bombObj.gameObject.SetActiveRecursively(true);
			bombObj.SendMessage("msgReset", SendMessageOptions.DontRequireReceiver);
			mBombPos = GetEmptyPos();
			// With no free position, hiding with send set schedules the next attempt after the
			// bomb delay.
			if ( mBombPos < 0 ) {
				msgHideBomb(true);
				return;
			}
			bombObj.transform.localPosition = shellPoses[mBombPos].transform.localPosition;
			
			// Disabling the covered vase's component makes it ignore hits until msgHideBomb
			// enables it again.
			EnableVase((GameObject)mVases[mBombPos], false);
			//start timer
			MsgElement msge = new MsgElement(GD.GetBombDuration(), gameObject, "msgHideBomb", true);
			SceneRace.GetSceneRace().mMsgQueue.Add(msge);
		}
	}
	
	void msgHideBomb(bool send) {
		Debug.Log ("VaseEmitter:msgHideBomb");
		bombObj.gameObject.SetActiveRecursively(false);
		// When send is false, as from CheckPoses, the bomb is hidden but this call queues no new
		// msgMakeBomb.
		if ( mBombPos >= 0 ) {
			EnableVase((GameObject)mVases[mBombPos], true);
		}
		
		mBombPos = -1;
		if( send && SceneRace.GetSceneRace() != null ) {
			MsgElement msge = new MsgElement(GD.GetBombDelay(), gameObject, "msgMakeBomb");
			SceneRace.GetSceneRace().mMsgQueue.Add(msge);
		}
	}
	
	void msgMakeShell() {
		Debug.Log ("VaseEmitter::msgMakeShell");
		if ( null != shellObj ) {
			shellObj.gameObject.SetActiveRecursively(true);
			shellObj.SendMessage("msgReset", SendMessageOptions.DontRequireReceiver);
			mShellPos = GetEmptyPos();
			// Same flow as the bomb, except that the shell is placed without checking any state of
			// its own.
			if ( mShellPos < 0 ) {
				msgHideShell(true);
				return;
			}
			shellObj.transform.localPosition = shellPoses[mShellPos].transform.localPosition;
			EnableVase((GameObject)mVases[mShellPos], false);
			MsgElement msge = new MsgElement(GD.GetShellDuration(), gameObject, "msgHideShell", true);
			SceneRace.GetSceneRace().mMsgQueue.Add(msge);
		}
	}
	
	void msgHideShell(bool send) {
		Debug.Log ("VaseEmitter:msgHideShell");
		shellObj.gameObject.SetActiveRecursively(false);
		if ( mShellPos >= 0 ) {
			EnableVase((GameObject)mVases[mShellPos], true);
		}
		
		mShellPos = -1;
		if ( send && SceneRace.GetSceneRace() != null ) {
			
			MsgElement msge = new MsgElement(GD.GetShellDelay(), gameObject, "msgMakeShell");
			SceneRace.GetSceneRace().mMsgQueue.Add(msge);
		}
	}
	
	/// <summary>
	/// Picks a random position not under the bomb or shell. When at most one live vase remains
	/// outside them, live positions are left out, so a vase always stays hittable. Example: live
	/// vases at 0 and 2 with the bomb on 2 gives live = 1, so only broken positions are candidates.
	/// With no candidate it returns -1, and the bomb or shell waits for its next turn.
	/// </summary>
	int GetEmptyPos() {
		ArrayList candidate = new ArrayList();
		int live = 0;
		
		for ( int i = 0 ; i < mVaseStates.Count ; ++i ) {
			if ( (true == (bool)mVaseStates[i]) &&
				(mBombPos != i) &&
				(mShellPos != i) ){
				++live;
			}
		}
				
		for ( int i = 0 ; i < mVaseStates.Count ; ++i ) {
			if ( mBombPos == i ) {
				continue;
			}
			
			if ( mShellPos == i ) {
				continue;
			}
			
			if ( ( live <= 1 ) && ((bool)mVaseStates[i]) ) {
				// 하나라도 남겨두기.
				continue;
			}
			candidate.Add(i);
		}
		
		// The integer Random.Range excludes its maximum. With no candidates it returns 0, which
		// this check keeps at 0, and the -1 result below covers that case.
		int idx = Random.Range(0, candidate.Count);
		if ( idx >= candidate.Count ){
			idx = 0;
		}
		
		return candidate.Count > 0 ? (int)candidate[idx] : -1;
	}
	
	int CheckPoses() {
		int live = 0;
		bool existBombPos = false;
		bool existShellPos = false;
		for ( int i = 0 ; i < mVaseStates.Count ; ++i ) {
			// Counts every live vase, covered or not, and notes whether the bomb or the shell
			// covers one of them.
			if ((bool)mVaseStates[i]) {
				++live;
				if ( mBombPos == i ) {
					existBombPos = true;
				}
				if ( mShellPos == i ) {
					existShellPos = true;
				}
			}
		}
		
		if ( live < 1 ) {
		} else if ( live == 1 ) {
			if ( existBombPos == true ) {
				msgHideBomb(false);
			}
			
			if ( existShellPos == true ) {
				msgHideShell(false);
			}
		} else if ( (live == 2 ) && ( existBombPos && existShellPos ) ) {
			if ( Random.Range(0, 4) < 2 ) {
				msgHideShell(false);
			} else {
				msgHideBomb(false);
			}
		}
		
		// msgBreak treats a result of 0 as the row being cleared.
		return live;
	}
		
	void msgBreak(int pos) {
		Debug.Log("VaseEmitter::msgBreak");
		if ( ( pos < 0 ) || (pos >= mVaseIndex.Count) ) {
			return;
		}
		
		ESound.PlayESound(gameObject, audioBreakClip);
		SceneRace sceneRace = SceneRace.GetSceneRace();
		if ( sceneRace  != null ) {
			// Cleared before CheckPoses runs, so the broken vase is no longer counted as live.
			mVaseStates[pos] = false;
			// Shows the combo count from GD on the mark at the broken position.
			markEffects[pos].SetNumber(GD.mContinuousScore);
			if ( GD.IsBonusLevel ()) {
				// Bonus levels rebuild the broken position after 0.5 seconds and skip the clear
				// and combo handling below.
				MsgElement msge = new MsgElement(0.5f, gameObject, "Refresh", pos);
				sceneRace.mMsgQueue.Add(msge);
			} else {
				// When the row is cleared, the stars play at 0.4 seconds and a full Reset follows
				// at 0.8 seconds.
				if ( 0 >= CheckPoses() ) {
					MsgElement msge1 = new MsgElement(0.4f, gameObject, "PlayStarEffect");
					sceneRace.mMsgQueue.Add(msge1);
					
					msge1 = new MsgElement(0.8f, gameObject, "Reset");
					sceneRace.mMsgQueue.Add(msge1);
				}
				
				// A combo of exactly 2 plays the good effect, without restarting it if it is still
				// running, and plays its sound on that hit.
				if ( GD.GetContinuousScore() == 2 ) {
					if ( !IsPlayEffect(goodEffect) ){
						PlayTweenEffect(goodEffect);
					}
					ESound.PlayESound(goodEffect);
				} else if ( GD.GetContinuousScore() >= 5 ) {
					if ( (GD.GetContinuousScore() == 5 ) && !IsPlayEffect(perfectEffect) ) {
						PlayTweenEffect(perfectEffect);
					}
					ESound.PlayESound(perfectEffect);
				}
			}
		}
	}
	
	void PlayStarEffect() {
		if ( null != stars ) {
			stars.SetActiveRecursively(true);
		}
		
		// Each star object has its tweens restarted and its sound played; msgHideStars hides the
		// container again.
		for ( int i = 0 ; i < starLists.Length ; ++i ) {
			PlayTweenEffect(starLists[i]);
		
			ESound.PlayESound(starLists[i]);
		}
		
	}
	
	void msgHideStars() {
		Debug.Log("VaseEmitter::msgHideStars");
		if ( null != stars ) {
			stars.SetActiveRecursively(false);
		}
	}
		
	/// <summary>
	/// Shared with Mark. It activates the object, then resets and plays with true each tween
	/// component it has, whether alpha, position, scale or rotation.
	/// </summary>
	public static void PlayTweenEffect(GameObject obj) {
		if ( null == obj ) {
			return;
		}
		
		obj.SetActiveRecursively(true);
		
		Tween_Alpha alpha = obj.GetComponent<Tween_Alpha>();
		if ( null != alpha ) {
			alpha.Reset();
			alpha.Play(true);
		}
		
		Tween_Position pos = obj.GetComponent<Tween_Position>();
		if ( null != pos ) {
			pos.Reset();
			pos.Play(true);
		}
		
		Tween_Scale scale = obj.GetComponent<Tween_Scale>();
		if ( null != scale ) {
			scale.Reset();
			scale.Play(true);
		}
		
		Tween_Rotation rot = obj.GetComponent<Tween_Rotation>();
		if ( null != rot ) {
			rot.Reset();
			rot.Play(true);
		}
	}
	
	bool IsPlayEffect(GameObject obj) {
		// An effect counts as running when its object is active and any of its tweens is enabled
		// with the Once style; tweens of other styles never count.
		if ( ( null == obj ) || ( false == obj.active ) ) {
			return false;
		}
		
		Tween_Alpha alpha = obj.GetComponent<Tween_Alpha>();
		if ( null != alpha ) {
			if ( alpha.enabled && ( alpha.style == Tween_Alpha.Style.Once)) {
				return true;
			}
		}
		
		Tween_Position pos = obj.GetComponent<Tween_Position>();
		if ( null != pos ) {
			if ( pos.enabled && ( pos.style == Tween_Position.Style.Once)) {
				return true;
			}
		}
		
		Tween_Scale scale = obj.GetComponent<Tween_Scale>();
		if ( null != scale ) {
			if ( scale.enabled && ( scale.style == Tween_Scale.Style.Once)) {
				return true;
			}
		}
		
		Tween_Rotation rot = obj.GetComponent<Tween_Rotation>();
		if ( null != rot ) {
			if ( rot.enabled && ( rot.style == Tween_Rotation.Style.Once)) {
				return true;
			}
		}
		
		return false;
	}
	
	void msgShake() {
		ESound.PlayESound(gameObject, audioShakeClip);
	}
	/// <summary>
	/// Besides playing the sound, it flags the bomb hit in GD and forwards msgBomb to the main
	/// panel.
	/// </summary>
	void msgBomb() {
		ESound.PlayESound(gameObject, audioBombClip);
		GD.mBomb = true;
		if ( SceneRace.GetSceneRace().mainPanel != null ) {
			SceneRace.GetSceneRace().mainPanel.SendMessage("msgBomb", SendMessageOptions.DontRequireReceiver);
		}
	}
	void msgShell() {
		ESound.PlayESound(gameObject, audioShellClip);
	}
}

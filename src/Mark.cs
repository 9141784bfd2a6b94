/*
 * Shows a number as a row of digit objects, each textured from numberTexture by its digit value.
 * The mark hides itself at start, appears when SetNumber runs and hides again on msgFinished.
 */
using UnityEngine;
using System.Collections;

public class Mark : MonoBehaviour {
	public GameObject[] numberObj;
	public Texture[] numberTexture;
	private ArrayList mNumbers = null;
	// Use this for initialization
	void Start () {
		if ( numberTexture.Length < 10) {
			Debug.LogError("Mark::don't have 0~9 number texture");
		}
		
		if ( numberObj.Length < 1 ) {
			Debug.LogError("Mark::don't have number object");
		}
		
		mNumbers = new ArrayList();
		
		gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetNumber(uint number) {
		mNumbers.Clear();
		int cnt = numberObj.Length;
		// Only the last cnt digits fit, so the number is taken modulo 10^cnt: with 3 digit
		// objects, 1234 becomes 234, and 1000 becomes 0.
		uint factor = (uint)(Mathf.Pow(10, cnt));
		uint num = number % factor;
		
		gameObject.SetActiveRecursively(true);
		
		uint digit = 0;
		// Digits are taken least significant first and inserted at the front, stopping once the
		// remainder is one digit: 234 gives [2,3,4], and 7 or 0 gives a single entry.
		for ( int idx = 0 ; idx < cnt ; ++idx ) {
			digit = num % 10;
			mNumbers.Insert(0, digit);
			if ( num < 10 ) {
				break;
			}
			
			num = num / 10;
		}
		
		// Digits fill the leading objects from the left: with 3 objects and the number 7, object 0
		// shows 7 and objects 1 and 2 are hidden.
		for ( int idx = 0 ; idx < cnt ; ++idx ) {
			if ( idx < mNumbers.Count ) {
				VaseEmitter.PlayTweenEffect(numberObj[idx]);
				digit = (uint)mNumbers[idx];
		        Tween_Alpha alpha = numberObj[idx].GetComponent<Tween_Alpha>(); 
		            if( alpha!= null && alpha.material != null )
						alpha.material.mainTexture = numberTexture[digit];
			} else {
				numberObj[idx].SetActiveRecursively(false);
			}
		}
	}
	
	void Reset() {
		
	}
	
	void msgFinished() {
		Debug.Log("Mark::msgFinished");
		// Hides the whole mark, digits included, until the next SetNumber.
		gameObject.SetActiveRecursively(false);
	}
}

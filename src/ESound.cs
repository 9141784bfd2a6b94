/*
 * Plays effect clips through an AudioSource on the same object, and stays silent while GD.mESound
 * is false or no clip is given; the static overloads look up an ESound on a given object and do
 * nothing if it has none.
 */
using UnityEngine;

public class ESound : MonoBehaviour {
	//sfx
	public AudioClip audioClip;
	[HideInInspector]
	public AudioSource mESource;

	// Use this for initialization
	void Start () {
		AddESource();
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void AddESource()
	{
		// Reuses an existing AudioSource and adds one only when none is present, which also covers
		// play calls made before Start.
		mESource = GetComponent<AudioSource>();
		if (mESource == null)
		{
			mESource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		}
	}

	public void PlayESound()
	{
		PlayESound(audioClip);
	}

	public void PlayESound(AudioClip audio)
	{
		if(!GD.mESound || audio == null)
			return;
		if (mESource == null)
			AddESource();

		mESource.clip = audio;
		mESource.Play();
	}

	public static void PlayESound(GameObject obj)
	{
		if(!GD.mESound || obj == null)
			return;
		ESound e = obj.GetComponent<ESound>();
		if (e != null)
			e.PlayESound();
	}

	public static void PlayESound(GameObject obj, AudioClip audio)
	{
		if(!GD.mESound || obj == null)
			return;
		ESound e = obj.GetComponent<ESound>();
		if (e != null)
			e.PlayESound(audio);
	}
}

using UnityEngine;

/// <summary>
/// Holds the scene's music and plays one clip at random on this object's AudioSource, only while
/// GD.mMusic is on.
/// </summary>
public class BGMManager : MonoBehaviour
{
	public AudioClip[] bgmClips;

	public void PlayRandom(bool loop)
	{
		Debug.Log("BGMManager::PlayRandom");
		if (!GD.mMusic || bgmClips == null || bgmClips.Length == 0)
			return;

		AudioSource source = GetComponent<AudioSource>();
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
		}

		source.clip = bgmClips[Random.Range(0, bgmClips.Length)];
		source.loop = loop;
		source.Play();
	}

	public void Stop()
	{
		Debug.Log("BGMManager::Stop");
		AudioSource source = GetComponent<AudioSource>();
		if (source != null)
		{
			source.Stop();
		}
	}
}

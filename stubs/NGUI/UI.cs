// Small working replacement for the NGUI parts that the game calls, not NGUI itself: sprites,
// labels, buttons, checkboxes, tweens and NGUITools, written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The pixel size of each of its sprites, by name.</summary>
public class UIAtlas : MonoBehaviour
{
	public Dictionary<string, Vector2> sprites = new Dictionary<string, Vector2>();
}

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;

	/// <summary>Scales the sprite to its pixel size in the atlas.</summary>
	public void MakePixelPerfect()
	{
		Vector2 size;
		if (atlas != null && spriteName != null && atlas.sprites.TryGetValue(spriteName, out size))
			transform.localScale = new Vector3(size.x, size.y, 1);
	}
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1;
	public bool invert;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void OnPress(bool isPressed)
	{
		if (enabled && target != null)
			target.spriteName = isPressed ? pressedSprite : normalSprite;
	}
}

/// <summary>Sends functionName to target with the button's own object when clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (enabled && target != null)
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;

	void OnClick()
	{
		if (enabled)
			NGUITools.PlaySound(audioClip, NGUITools.soundVolume);
	}
}

/// <summary>A click flips isChecked and sends functionName with it to eventReceiver.</summary>
public class UICheckbox : MonoBehaviour
{
	public bool isChecked = true;
	public GameObject eventReceiver;
	public string functionName;

	void OnClick()
	{
		if (!enabled)
			return;
		isChecked = !isChecked;
		if (eventReceiver != null)
			eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	public static float soundVolume = 1;
	static AudioSource mSource;

	public static void SetActive(GameObject go, bool state) { go.SetActiveRecursively(state); }

	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }

	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		if (clip == null || volume <= 0)
			return null;
		if (mSource == null)
			mSource = new GameObject("NGUITools sound").AddComponent<AudioSource>();
		mSource.volume = volume;
		mSource.clip = clip;
		mSource.Play();
		return mSource;
	}
}

/// <summary>While enabled, the factor runs from 0 to 1 over duration; at the end it disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	float mFactor;

	void Update()
	{
		mFactor += duration > 0 ? Time.deltaTime / duration : 1;
		if (mFactor >= 1)
		{
			Sample(1, true);
			enabled = false;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished) { OnUpdate(factor, isFinished); }

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0;
		comp.enabled = true;
		return comp;
	}
}

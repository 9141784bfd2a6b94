using UnityEngine;

/// <summary>
/// What the Tween_ components share: while enabled, the factor runs from the start value (0) to the
/// end value (1) over duration. A Once tween then stops at its end value and sends functionName to
/// target; Loop starts again and PingPong turns back.
/// </summary>
public abstract class Tween_Base : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1.0f;
	public GameObject target;
	public string functionName;

	private float mFactor = 0;
	private float mDirection = 1;

	void Update()
	{
		mFactor += mDirection * (duration > 0 ? Time.deltaTime / duration : 1);
		if (mFactor > 0 && mFactor < 1)
		{
			Sample(mFactor);
			return;
		}

		float end = mDirection > 0 ? 1 : 0;
		if (style == Style.Loop)
		{
			mFactor -= mDirection;
			Sample(mFactor);
		}
		else if (style == Style.PingPong)
		{
			mFactor = end;
			mDirection = -mDirection;
			Sample(end);
		}
		else
		{
			Sample(end);
			enabled = false;
			if (target != null && !string.IsNullOrEmpty(functionName))
				target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Reset()
	{
		mFactor = 0;
		Sample(0);
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	protected abstract void Sample(float factor);
}

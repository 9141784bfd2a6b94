using UnityEngine;

/// <summary>
/// Moves the local position from one value to another.
/// </summary>
public class Tween_Position : Tween_Base
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

using UnityEngine;

/// <summary>
/// Moves the local scale from one value to another.
/// </summary>
public class Tween_Scale : Tween_Base
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

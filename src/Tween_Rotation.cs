using UnityEngine;

/// <summary>
/// Moves the local rotation (euler angles) from one value to another.
/// </summary>
public class Tween_Rotation : Tween_Base
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}

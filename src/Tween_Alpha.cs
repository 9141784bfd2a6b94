using UnityEngine;

/// <summary>
/// Moves the alpha of this object's own material from one value to another.
/// </summary>
public class Tween_Alpha : Tween_Base
{
	public float from = 0.0f;
	public float to = 1.0f;

	public Material material
	{
		get { return renderer != null ? renderer.material : null; }
	}

	protected override void Sample(float factor)
	{
		if (material != null)
		{
			Color color = material.color;
			color.a = from + (to - from) * factor;
			material.color = color;
		}
	}
}

// Plain stand-in for the Unity engine, not Unity itself: bodies, colliders, sound, animation and
// materials, plain enough for the host to run the game's scripts.
using System;

namespace UnityEngine
{
	/// <summary>Moves in a straight line at its velocity; no gravity or bounce.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;

		/// <summary>As Unity's default force mode: one physics step of 0.02 s.</summary>
		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
	}

	/// <summary>A box of size around its object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float mEnd = -1;

		public bool isPlaying { get { return mEnd >= 0 && (loop || Time.time < mEnd); } }

		/// <summary>Prints the clip's name: the sound a player would hear.</summary>
		public void Play()
		{
			if (clip == null)
				return;
			mEnd = Time.time + clip.length;
			if (volume > 0)
				Console.WriteLine("(sound) " + clip.name);
		}

		public void Stop() { mEnd = -1; }
	}

	/// <summary>A clip plays for length seconds, or until Stop.</summary>
	public class Animation : Behaviour
	{
		public float length = 0.5f;
		float mEnd = -1;

		public bool isPlaying { get { return Time.time < mEnd; } }
		public void Play(string animation) { mEnd = Time.time + length; }
		public void Stop() { mEnd = -1; }
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);

		public void SetTexture(string propertyName, Texture texture)
		{
			if (propertyName == "_MainTex")
				mainTexture = texture;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>The stand-in has no assets.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return null; }
	}
}

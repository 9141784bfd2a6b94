// Plain stand-in for the Unity engine, not Unity itself: the frame that the host and the tests run,
// copies, destroys and level loads, and the static services that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Stand-in only: what Unity does between the scripts. The host registers a builder for each
	/// scene and calls Frame.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> mObjects = new List<GameObject>();
		internal static List<(Object obj, float time)> mDestroys = new List<(Object, float)>();
		internal static string mLevel;
		static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> mMethods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(int, int)> mOverlaps = new HashSet<(int, int)>();

		/// <summary>Set by Application.Quit: the host ends its loop.</summary>
		public static bool quit;

		public static void Register(string scene, Action build) { mScenes[scene] = build; }

		/// <summary>The objects of the running scene, prefabs left out.</summary>
		public static List<GameObject> objects { get { return mObjects.Where(g => g.InScene).ToList(); } }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds / Time.deltaTime); i > 0; --i)
				Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;

			List<Behaviour> live = objects.Where(g => g.mActive).SelectMany(g => g.mComponents).OfType<Behaviour>().ToList();
			foreach (Behaviour b in live)
			{
				if (b.enabled && !b.mStarted && !b.mDestroyed)
				{
					b.mStarted = true;
					Call(b, "Start", null);
				}
			}
			foreach (Behaviour b in live)
			{
				if (b.enabled && b.mStarted && !b.mDestroyed && b.gameObject.mActive)
					Call(b, "Update", null);
			}

			Physics();

			foreach (var d in mDestroys.Where(d => d.time <= Time.time).ToList())
			{
				mDestroys.Remove(d);
				Kill(d.obj);
			}

			Input.keyDown = KeyCode.None;
			if (mLevel != null)
			{
				string level = mLevel;
				mLevel = null;
				foreach (GameObject g in mObjects.ToList())
				{
					if (g.transform.parent == null && !g.mKeep)
						Kill(g);
				}
				if (mScenes.ContainsKey(level))
					mScenes[level]();
				else
					Debug.LogError("Level '" + level + "' is not in the build");
			}
		}

		/// <summary>Stand-in only: ends the running scene and starts again from a clean state.</summary>
		public static void Reset()
		{
			foreach (GameObject g in mObjects.ToList())
				Kill(g);
			mDestroys.Clear();
			mLevel = null;
			quit = false;
			Input.mouseButton = false;
			Input.touches = new Touch[0];
			PlayerPrefs.mValues = null;
		}

		static void Physics()
		{
			List<GameObject> live = objects.Where(g => g.mActive).ToList();
			// Each body only moves by its velocity, with no gravity, drag or collision response,
			// unlike Unity's Rigidbody, which falls under gravity by default.
			foreach (Rigidbody body in live.Select(g => g.rigidbody).Where(r => r != null))
				body.transform.position += body.velocity * Time.deltaTime;

			List<Collider> colliders = live.SelectMany(g => g.mComponents).OfType<Collider>().Where(c => c.enabled).ToList();
			var overlaps = new HashSet<(int, int)>();
			var enters = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; ++i)
			{
				for (int j = i + 1; j < colliders.Count; ++j)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || (a.gameObject.rigidbody == null && b.gameObject.rigidbody == null))
						continue;
					// Overlap is tested on axis-aligned boxes from position and size alone,
					// ignoring rotation and scale, and only OnTriggerEnter is sent; Unity uses
					// each collider's real shape and also sends OnTriggerStay and OnTriggerExit.
					Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
					if (Math.Abs(d.x) >= s.x || Math.Abs(d.y) >= s.y || Math.Abs(d.z) >= s.z)
						continue;
					var key = (Math.Min(a.mId, b.mId), Math.Max(a.mId, b.mId));
					overlaps.Add(key);
					if (!mOverlaps.Contains(key))
						enters.Add((a, b));
				}
			}
			mOverlaps = overlaps;
			foreach (var (a, b) in enters)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>Calls the method of that name, public or private, as Unity's messages do; false when there is none.</summary>
		internal static bool Call(Component c, string name, object value)
		{
			Type type = c.GetType();
			if (!mMethods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				}
				mMethods[(type, name)] = m;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (Exception e)
			{
				Debug.LogError((e.InnerException ?? e).ToString());
			}
			return true;
		}

		internal static void Kill(Object o)
		{
			if (o.mDestroyed)
				return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.mChildren.ToList())
					Kill(child.gameObject);
				foreach (Component c in go.mComponents)
					c.mDestroyed = true;
				go.transform.parent = null;
				mObjects.Remove(go);
			}
			else if (o is Component)
			{
				((Component)o).gameObject.mComponents.Remove((Component)o);
			}
			o.mDestroyed = true;
		}

		/// <summary>
		/// Copies an object with its children and components; references inside the copied tree point
		/// at the copies. Public fields are copied, and the engine's own state.
		/// </summary>
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsPublic || t.Assembly == typeof(Object).Assembly)
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
					}
				}
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name) { tag = original.tag, mActive = original.mActive };
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.mComponents.Skip(1))
				map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in original.transform.mChildren)
				CopyTree(child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object && map.ContainsKey((Object)value))
				return map[(Object)value];
			Array array = value as Array;
			if (array == null)
				return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; ++i)
				array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// A fixed step of 1/60 s in this stub, so every frame advances time by the same amount,
		/// where Unity measures the time between frames.
		/// </summary>
		public static float deltaTime { get { return 1.0f / 60; } }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes in this stub, where Unity reports the real screen or window.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Input
	{
		/// <summary>Stand-in only: the host sets these for the next frame.</summary>
		public static bool mouseButton;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;

		/// <summary>
		/// Only button 0 is modelled, so any other button gives false here, where Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Application
	{
		/// <summary>
		/// Always the editor platform in this stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }

		public static SystemLanguage systemLanguage
		{
			// Read from the LANG environment variable here, with zh giving Chinese and anything
			// else English; Unity asks the operating system and knows many more languages.
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English; }
		}

		public static void LoadLevel(string name) { Engine.mLevel = name; }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> mValues;

		static string FileName { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (mValues == null)
				{
					mValues = new Dictionary<string, int>();
					if (File.Exists(FileName))
					{
						foreach (string[] kv in File.ReadAllLines(FileName).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
							mValues[kv[0]] = int.Parse(kv[1]);
					}
				}
				return mValues;
			}
		}

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { WindowsEditor, Android }
	public enum SystemLanguage { English, Chinese }
	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class HideInInspector : Attribute { }
}

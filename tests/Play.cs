using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads scenes from a clean state and plays them through the host's commands.</summary>
static class Play
{
	public static void Clean()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "vase-tests-prefs.txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		File.Delete(prefs);
		Engine.Reset();
		typeof(GD).GetField("mInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		GD.ResetContinuousScore();
		GD.mGameTime = 60;
	}

	public static void Start(string scene, int level = 1)
	{
		Clean();
		PlayerPrefs.SetInt("Level", level);
		Program.Start(scene);
	}

	/// <summary>From the menu to an activated race at the saved level.</summary>
	public static void Race(int level = 1, int addScore = 0)
	{
		Start(GD.SCN_STATION, level);
		PlayerPrefs.SetInt("AddScore", addScore);
		Program.Command("click Continue");
		Program.Command("wait 2.1");
	}

	public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name); }
	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<UILabel>(name).text; }

	/// <summary>Swipes from the bottom centre of the screen toward a point on the table.</summary>
	public static void Throw(Vector3 at)
	{
		Vector3 d = at.normalized * 300;
		Program.Command(FormattableString.Invariant($"swipe 480 100 {480 + d.x} {100 + d.z}"));
	}

	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1200 && !done(); ++i)
			Engine.Frame();
	}
}

/// <summary>Records the messages that reach its object.</summary>
class Probe : MonoBehaviour
{
	public List<object> got = new List<object>();
	void msgHit(object value) { got.Add(value); }
	void msgDone() { got.Add("done"); }
}

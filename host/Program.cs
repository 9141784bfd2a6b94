// The host: does the engine's part of a running game. It loads the first scene, runs frames of
// 1/60 s and reads one command a line from standard input as the touch screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : GD.SCN_STATION);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
		PlayerPrefs.Save();
	}

	public static void Start(string scene)
	{
		Scenes.Register();
		Application.LoadLevel(scene);
		// The first frame builds the scene, the second starts it.
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>Runs one command, then two frames: a scene that it loads is built and started.</summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		string key = words[0] + "/" + n.Length;
		switch (key != "click/1" && n.Any(float.IsNaN) ? "" : key)
		{
		case "click/1":
			Click(words[1]);
			break;
		case "swipe/4":
			Input.mouseButton = true;
			for (int i = 0; i <= 5; ++i)
			{
				Input.mousePosition = new Vector3(n[0] + (n[2] - n[0]) * i / 5, n[1] + (n[3] - n[1]) * i / 5, 0);
				Engine.Frame();
			}
			Input.mouseButton = false;
			break;
		case "back/0":
			Input.keyDown = KeyCode.Escape;
			break;
		case "wait/1":
			Engine.Run(n[0]);
			break;
		case "screen/0":
			foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null))
				Print(go.transform, "");
			break;
		default:
			Console.WriteLine("Unknown command: " + line);
			break;
		}
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>A touch reaches an active object only while its collider is enabled, as NGUI's does.</summary>
	static void Click(string name)
	{
		GameObject go = Engine.objects.FirstOrDefault(g => g.active && g.name == name);
		if (go == null)
		{
			Console.WriteLine("No object named " + name);
		}
		else if (go.collider == null || !go.collider.enabled)
		{
			Console.WriteLine(name + " does not respond");
		}
		else
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>What a player would see: the active objects, each label's text, each picture's name and each bar's fill.</summary>
	static void Print(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		if (!go.active)
			return;
		string text = indent + go.name;
		if (go.GetComponent<UILabel>() != null)
			text += " \"" + go.GetComponent<UILabel>().text + "\"";
		if (go.GetComponent<UISprite>() != null)
			text += " [" + go.GetComponent<UISprite>().spriteName + "]";
		if (go.GetComponent<UIFilledSprite>() != null)
			text += " " + go.GetComponent<UIFilledSprite>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
		if (go.renderer != null && go.renderer.material.mainTexture != null)
			text += " [" + go.renderer.material.mainTexture.name + "]";
		Console.WriteLine(text);
		for (int i = 0; i < t.GetChildCount(); ++i)
			Print(t.GetChild(i), indent + "  ");
	}
}

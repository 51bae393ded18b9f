// The example program plays the engine's part: it starts at the splash scene, reads one command a
// line (send, key, wait, show) and runs frames after each. The prefs are kept in playerprefs.txt in
// the folder it is started from.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Start("playerprefs.txt", 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Execute(line);
	}

	public static void Start(string prefsFile, int scene)
	{
		Engine.SceneNames = Scenes.Names;
		Engine.BuildScene = Scenes.Build;
		Engine.Boot(prefsFile, scene);
	}

	public static void Execute(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		if (w.Length == 0) return;
		if (w[0] == "send" && (w.Length == 3 || w.Length == 4))
		{
			var error = Send(w[1], w[2], w.Length == 4 ? w[3] : null);
			if (error != null)
			{
				Console.WriteLine(error);
				return;
			}
			Engine.EndFrame();
		}
		else if (w[0] == "key" && (w.Length == 2 || w.Length == 3) && Enum.TryParse(w[1], true, out KeyCode key) && Enum.IsDefined(key)
			&& (w.Length == 2 || Frames(w[2], out frames)))
			Input.Press(key, Math.Max(frames, 1));
		else if (w[0] == "wait" && w.Length == 2 && Frames(w[1], out frames)) { }
		else if (w[0] == "show" && w.Length == 1) Show();
		else
		{
			Console.WriteLine("unknown command: " + line + " (send OBJECT METHOD [OTHER], key KEY [SECONDS], wait SECONDS, show)");
			return;
		}
		for (int i = 0; i < Math.Max(frames, 1) && !Engine.quit; i++) Engine.Frame();
	}

	static bool Frames(string seconds, out int frames)
	{
		bool ok = float.TryParse(seconds, out var s) && s >= 0;
		frames = ok ? (int)MathF.Round(s / Engine.FrameTime) : 0;
		return ok;
	}

	// A button press or a contact: METHOD on each script of OBJECT, with OTHER's Collider or Collision.
	// It comes after the scripts' Start and Update in a frame, so what it destroys or loads is done before the next.
	static string Send(string name, string method, string otherName)
	{
		if (Engine.fresh) Engine.Frame();
		var target = GameObject.Find(name);
		var other = otherName == null ? null : GameObject.Find(otherName);
		if (target == null || otherName != null && other == null) return "no active object " + (target == null ? name : otherName);
		object argument = other == null ? null : method.StartsWith("OnCollision") ? new Collision { gameObject = other } : new Collider { gameObject = other };
		bool found = false;
		foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) found |= Engine.Message(b, method, argument);
		return found ? null : $"no method {method} on {name}";
	}

	static void Show()
	{
		Console.WriteLine($"scene {Application.loadedLevel} {Application.loadedLevelName}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			var t = o.transform;
			var text = o.GetComponent<Text>();
			Console.WriteLine("  " + o.name
				+ (t.position.Equals(default(Vector3)) ? "" : " at " + t.position)
				+ (t.eulerAngles.Equals(default(Vector3)) ? "" : " turned " + t.eulerAngles)
				+ (text != null && text.enabled ? $" \"{text.text}\"" : "")
				+ string.Concat(o.GetComponent<Animator>()?.bools.Select(b => $" {b.Key}={b.Value}") ?? Enumerable.Empty<string>()));
		}
		Console.WriteLine("prefs: " + PlayerPrefs.Dump());
	}
}

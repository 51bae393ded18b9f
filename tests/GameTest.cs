using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example program as a user would: a scene, saved prefs, then typed lines.
public abstract class GameTest : IDisposable
{
	readonly string prefsFile = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		File.Delete(prefsFile);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefsFile);
	}

	// Loads the scene as the program would, saves the prefs before its scripts start, runs one frame.
	protected string Load(int scene, params (string key, object value)[] prefs)
	{
		int from = output.GetStringBuilder().Length;
		Program.Start(prefsFile, scene);
		foreach (var (key, value) in prefs)
			if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
		Program.Execute("wait 0");
		return output.ToString().Substring(from);
	}

	// Types the lines; returns what the program printed meanwhile.
	protected string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (var line in lines) Program.Execute(line);
		return output.ToString().Substring(from);
	}

	protected static bool Active(string name) => GameObject.Find(name) != null;
	protected static Vector3 Position(string name) => GameObject.Find(name).transform.position;
	protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}

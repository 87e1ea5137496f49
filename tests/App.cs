using System;
using System.IO;
using iGUI;
using UnityEngine;

// The program as its start joins it, in a data folder of its own, with what it prints kept.
static class App
{
	public static string data;
	public static StringWriter output;

	public static void Start(string folder = null)
	{
		data = folder ?? Directory.CreateTempSubdirectory().FullName;
		Application.persistentDataPath = data;
		Engine.NewScene();
		AppMain.showDebugInfo = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.width = 1280;
		Screen.height = 800;
		output = new StringWriter();
		Console.SetOut(output);
		Program.Start();
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	// Starts the program, goes past the splash screens and opens a day.
	public static void Day(string day, string folder = null)
	{
		Start(folder);
		Run("wait 10", "tap 1", "tap " + day);
	}

	public static T Find<T>(string name) where T : iGUIElement
	{
		return (T)Program.Find(name);
	}

	public static AppMain.AppState state { get { return AppMain.instance.currentState; } }
	public static string printed { get { return output.ToString(); } }

	// The trainer's clip that plays now.
	public static string playing
	{
		get
		{
			foreach (AnimationState s in WorkoutView.instance.bodyAnimator)
				if (s.enabled && s.name != "Bind_Neutral") return s.name;
			return null;
		}
	}
}

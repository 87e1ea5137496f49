// Stand-in for the Unity player: the loaded scene, its frame loop and messages (Awake, Start, Update,
// OnGUI, OnApplicationPause/Quit), engine time, Application, Screen, SleepTimeout and Debug. Engine itself
// is the host's hook: the host builds GameObjects, calls Load, then Frame for each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loaded;

		// Destroys the current scene and resets the clock, so that a new scene can be built.
		public static void NewScene()
		{
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			loaded = false;
			PlayerPrefs.loadedFrom = null;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
		}

		// Sends Awake to every script of the scene that was built.
		public static void Load()
		{
			foreach (MonoBehaviour b in Behaviours(false)) Send(b, "Awake");
			loaded = true;
		}

		// Runs one frame: Start where due, Update, coroutines, animations, OnGUI, then the input clears.
		public static void Frame(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			foreach (MonoBehaviour b in Behaviours(true))
			{
				if (b.started || !b) continue;
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours(true))
				if (b) Send(b, "Update");
			foreach (MonoBehaviour b in Behaviours(true))
				foreach (Coroutine c in b.coroutines.ToArray())
				{
					if (!c.done && b && b.gameObject.active && c.Ready()) c.Step();
					if (c.done) b.coroutines.Remove(c);
				}
			foreach (GameObject go in objects.ToArray())
				if (go.active)
				{
					Animation a = go.GetComponent<Animation>();
					if (a != null) a.Advance(deltaTime);
				}
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Behaviours(true))
				if (b) Send(b, "OnGUI");
			Input.EndFrame();
		}

		public static void Pause(bool pause)
		{
			foreach (MonoBehaviour b in Behaviours(false)) Send(b, "OnApplicationPause", pause);
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours(false)) Send(b, "OnApplicationQuit");
		}

		static List<MonoBehaviour> Behaviours(bool activeOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.active || !activeOnly)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		// Calls a script's method by name, as Unity's messages do; a script without it is skipped.
		// An exception is logged, as the player does, and the frame goes on.
		internal static object Send(MonoBehaviour target, string methodName, params object[] args)
		{
			MethodInfo method = Method(target.GetType(), methodName, args.Length);
			if (method == null) return null;
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The type's method of that name and number of parameters, looked up once.
		static MethodInfo Method(Type type, string methodName, int parameters)
		{
			(Type, string, int) key = (type, methodName, parameters);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length == parameters) found = m;
			return methods[key] = found;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public enum RuntimePlatform { LinuxPlayer }
	public enum SystemLanguage { English }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Application
	{
		// The app's data folder: the PERSISTENT_DATA_PATH environment variable, else ./data; a host may set it.
		public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.GetFullPath("data");

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool genuineCheckAvailable { get { return true; } }
		// No store signature here, so the genuine check never passes.
		public static bool genuine { get { return false; } }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// The host has already built the whole scene, so the level is there at once.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			Debug.Log("LoadLevelAdditiveAsync: " + levelName);
			return new AsyncOperation { isDone = true };
		}
	}

	public static class Screen
	{
		// Host hooks: the screen size and the orientation that the device reports.
		public static int width = 1280;
		public static int height = 800;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}

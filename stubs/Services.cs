// Stand-ins for the analytics plug-in (Analytics_Android: each event is logged) and the store's
// expansion-file downloader (Android_DownloadObb: there is no expansion file, so nothing is loading).
using UnityEngine;

public static class Analytics_Android
{
	public static void StartTimedEvent(string name) { Debug.Log("Analytics: start " + name); }
	public static void EndTimedEvent(string name) { Debug.Log("Analytics: end " + name); }
	public static void LogEvent(string name) { Debug.Log("Analytics: " + name); }
	public static void SetGender(UserProfile.Gender gender) { Debug.Log("Analytics: gender " + gender); }
	public static void SetAge(int age) { Debug.Log("Analytics: age " + age); }
}

public static class Android_DownloadObb
{
	public static bool loading { get { return false; } }
}

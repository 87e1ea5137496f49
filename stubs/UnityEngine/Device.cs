// Stand-in for the Android device that Unity runs on: the on-screen keyboard (never shown here), the movie
// player (no video here; the call is logged) and the Java bridge, whose Wi-Fi chain answers this machine's
// MAC address.
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default, NumberPad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		public static bool visible { get { return false; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			Debug.Log("TouchScreenKeyboard.Open: " + keyboardType + " \"" + text + "\"");
			return new TouchScreenKeyboard();
		}
	}

	public enum FullScreenMovieControlMode { CancelOnInput }
	public enum FullScreenMovieScalingMode { AspectFit }

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("PlayFullScreenMovie: " + path);
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string javaClass;

		public AndroidJavaObject(string javaClass) { this.javaClass = javaClass; }

		public T Call<T>(string methodName, params object[] args)
		{
			object result = null;
			if (methodName == "getSystemService" && (string)args[0] == "wifi") result = new AndroidJavaObject("android.net.wifi.WifiManager");
			else if (methodName == "getConnectionInfo") result = new AndroidJavaObject("android.net.wifi.WifiInfo");
			else if (methodName == "getMacAddress") result = MacAddress();
			else throw new Exception("No method " + methodName + " in " + javaClass);
			return (T)result;
		}

		/// <summary>
		/// Unity releases the Java object's reference here. This stub holds no Java object, so
		/// nothing is released.
		/// </summary>
		public void Dispose()
		{
		}

		static string MacAddress()
		{
			NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6);
			byte[] bytes = nic == null ? new byte[6] : nic.GetPhysicalAddress().GetAddressBytes();
			return string.Join(":", bytes.Select(b => b.ToString("x2")));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			// Only currentActivity is answered here; any other field throws. Unity's GetStatic
			// reads any static field of the Java class.
			if (fieldName != "currentActivity") throw new Exception("No field " + fieldName);
			return (T)(object)new AndroidJavaObject("android.app.Activity");
		}
	}
}

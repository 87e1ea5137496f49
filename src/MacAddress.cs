/*
 * Device identification helpers for Android. GetMacAddress caches the wifi system service from the
 * current Unity activity on its first call and reads the address from its connection info.
 * GetUniqueID returns an ID kept in PlayerPrefs, storing a newly built one on first use.
 */
using System;
using System.Text;
using UnityEngine;

public class MacAddress {
	private static AndroidJavaObject mWiFiManager;
	 
	/// <summary>
	/// GetMacAddress
	/// </summary>
	/// <returns>MacAddress</returns>
	public static string GetMacAddress()
	{
	  	var address = string.Empty;
		if (mWiFiManager == null)
		{
	    	using(var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
	        	mWiFiManager = activity.Call<AndroidJavaObject>("getSystemService", "wifi");
		}
		
		AndroidJavaObject connectionInfo = mWiFiManager.Call<AndroidJavaObject>("getConnectionInfo");
		address = connectionInfo.Call<string>("getMacAddress");
		
		Debug.Log("GetMacAddress: " + address);
		
		return address;
	}
	
	public static string GetUniqueID() {
		string KEY = "ID";
		System.Random random = new System.Random();
		DateTime epochStart = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
		double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
		// The candidate joins system language, platform, seconds since epochStart, microseconds
		// since startup and a random number below one billion, with the numbers in hex; it is
		// built on every call but kept only when no ID is stored yet.
		string uniqueID = Application.systemLanguage + 
			"-" + Application.platform +
			"-" + String.Format("{0:X}", Convert.ToInt32(timestamp)) +
			"-" + String.Format("{0:X}", Convert.ToInt64(Time.time * 1000000)) +
			"-" + String.Format("{0:X}", random.Next(1000000000));
		Debug.Log("Generated Unique ID: " + uniqueID);
		
		if (PlayerPrefs.HasKey(KEY)) {
			uniqueID = PlayerPrefs.GetString(KEY);
			
		} else {
			PlayerPrefs.SetString(KEY, uniqueID);
			PlayerPrefs.Save();
		}
		
		return uniqueID;
	}
}

// Stand-in for Unity's Resources (the shipped Resources folder beside the program: .xml/.txt as TextAsset,
// .wav as AudioClip) and PlayerPrefs (kept as JSON in a file under Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>
		/// Only .xml, .txt and .wav files are found here, tried in that order, whereas Unity loads
		/// an asset of any type stored at the path.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(folder, path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".xml")) return new TextAsset(name, File.ReadAllBytes(file + ".xml"));
			if (File.Exists(file + ".txt")) return new TextAsset(name, File.ReadAllBytes(file + ".txt"));
			if (File.Exists(file + ".wav")) return LoadWav(name, File.ReadAllBytes(file + ".wav"));
			return null;
		}

		/// <summary>
		/// Does nothing and returns nothing here, unlike Unity, which unloads unreferenced assets
		/// and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}

		// Reads the length of a PCM WAV file from its fmt and data chunks.
		static AudioClip LoadWav(string name, byte[] wav)
		{
			int rate = 0, bytesPerSecond = 1, dataSize = 0;
			for (int pos = 12; pos + 8 <= wav.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (id == "fmt ")
				{
					rate = BitConverter.ToInt32(wav, pos + 12);
					bytesPerSecond = BitConverter.ToInt32(wav, pos + 16);
				}
				else if (id == "data")
				{
					dataSize = size;
				}
				pos += 8 + size + (size & 1);
			}
			return new AudioClip(name, (float)dataSize / bytesPerSecond, rate);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		internal static string loadedFrom;

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, string> Prefs()
		{
			if (loadedFrom != file)
			{
				loadedFrom = file;
				prefs = File.Exists(file) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			}
			return prefs;
		}

		public static bool HasKey(string key) { return Prefs().ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return Prefs().TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value) { Prefs()[key] = value; }
		public static void DeleteKey(string key) { Prefs().Remove(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(Prefs()));
		}
	}
}

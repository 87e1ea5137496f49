using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Values kept as key=value lines in a file under Application.persistentDataPath. A missing int reads 0
/// and a missing bool false; line breaks and backslashes in a value are written escaped.
/// </summary>
public class KeyValueData
{
	Dictionary<string, string> values = new Dictionary<string, string>();

	public bool LoadFromFile(string filename)
	{
		string path = Path.Combine(Application.persistentDataPath, filename);
		if (!File.Exists(path))
		{
			return false;
		}

		values.Clear();
		foreach (string line in File.ReadAllLines(path))
		{
			int split = line.IndexOf('=');
			if (split > 0)
			{
				values[line.Substring(0, split)] = Unescape(line.Substring(split + 1));
			}
		}
		return true;
	}

	public void SaveToFile(string filename)
	{
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, string> pair in values)
		{
			text.Append(pair.Key).Append('=').Append(pair.Value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n")).Append('\n');
		}

		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, filename), text.ToString());
	}

	static string Unescape(string value)
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < value.Length; i++)
		{
			char c = value[i];
			if (c == '\\' && i + 1 < value.Length)
			{
				c = value[++i];
				if (c == 'n') c = '\n';
				else if (c == 'r') c = '\r';
			}
			text.Append(c);
		}
		return text.ToString();
	}

	public int GetInt(string key)
	{
		int value;
		return int.TryParse(GetString(key, string.Empty), out value) ? value : 0;
	}

	public void SetInt(string key, int value)
	{
		values[key] = value.ToString();
	}

	public string GetString(string key, string defaultValue)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : defaultValue;
	}

	public void SetString(string key, string value)
	{
		values[key] = value;
	}

	public bool GetBool(string key)
	{
		return GetString(key, string.Empty) == bool.TrueString;
	}

	public void SetBool(string key, bool value)
	{
		values[key] = value.ToString();
	}
}

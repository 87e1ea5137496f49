// Stand-in for the Parse backend and its client plug-in (ParseClass, ParseInstance, ParseInstanceCollection):
// users whose passwords are checked and objects with references, kept as JSON in parse.json under
// Application.persistentDataPath. Each request is answered when made and counts as done from the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class ParseClass
{
	internal readonly string path;

	public ParseClass(string path) { this.path = path; }

	public static ParseClass users { get { return new ParseClass("/users"); } }

	public ParseInstance New() { return new ParseInstance(this); }

	public static ParseInstance Authenticate(string username, string password)
	{
		ParseInstance user = new ParseInstance(users);
		user.doneFrame = Time.frameCount + 1;
		Dictionary<string, string> found = Backend.Objects(Backend.Load(), "/users").Find(o => o["username"] == username);
		if (found == null || found["password"] != Backend.Hash(password)) user.Fail(101, "invalid login parameters");
		else user.objectId = found["objectId"];
		return user;
	}
}

public class ParseInstance
{
	readonly ParseClass parseClass;
	internal string objectId;
	internal Dictionary<string, string> fields = new Dictionary<string, string>();
	internal int doneFrame;

	internal ParseInstance(ParseClass parseClass) { this.parseClass = parseClass; }

	public bool isDone { get { return Time.frameCount >= doneFrame; } }
	public string error { get; private set; }
	public int code { get; private set; }

	internal void Fail(int code, string error)
	{
		this.code = code;
		this.error = error;
	}

	// A reference is kept as the referred object's id.
	public void Set(string key, object value)
	{
		ParseInstance reference = value as ParseInstance;
		fields[key] = reference != null ? reference.objectId : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	public T Get<T>(string key)
	{
		string value;
		return fields.TryGetValue(key, out value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : default(T);
	}

	public void Create()
	{
		doneFrame = Time.frameCount + 1;
		Dictionary<string, List<Dictionary<string, string>>> store = Backend.Load();
		List<Dictionary<string, string>> objects = Backend.Objects(store, parseClass.path);
		Dictionary<string, string> stored = new Dictionary<string, string>(fields);
		if (parseClass.path == "/users")
		{
			if (objects.Exists(o => o["username"] == fields["username"]))
			{
				Fail(202, "username taken");
				return;
			}
			stored["password"] = Backend.Hash(fields["password"]);
			fields.Remove("password");
		}
		objectId = Guid.NewGuid().ToString("N");
		stored["objectId"] = objectId;
		objects.Add(stored);
		Backend.Save(store);
	}

	public void Update()
	{
		doneFrame = Time.frameCount + 1;
		Dictionary<string, List<Dictionary<string, string>>> store = Backend.Load();
		List<Dictionary<string, string>> objects = Backend.Objects(store, parseClass.path);
		int index = objects.FindIndex(o => o["objectId"] == objectId);
		if (index < 0)
		{
			Fail(101, "object not found");
			return;
		}
		Dictionary<string, string> stored = new Dictionary<string, string>(fields);
		stored["objectId"] = objectId;
		objects[index] = stored;
		Backend.Save(store);
	}

	// The objects of the class whose field refers to this one.
	public ParseInstanceCollection FindReferencesIn(ParseClass other, string field)
	{
		List<ParseInstance> items = new List<ParseInstance>();
		foreach (Dictionary<string, string> o in Backend.Objects(Backend.Load(), other.path))
		{
			string value;
			if (!o.TryGetValue(field, out value) || value != objectId) continue;
			ParseInstance item = new ParseInstance(other);
			item.objectId = o["objectId"];
			item.fields = new Dictionary<string, string>(o);
			item.fields.Remove("objectId");
			items.Add(item);
		}
		return new ParseInstanceCollection(items.ToArray());
	}
}

public class ParseInstanceCollection
{
	readonly int doneFrame = Time.frameCount + 1;

	internal ParseInstanceCollection(ParseInstance[] items) { this.items = items; }

	public bool isDone { get { return Time.frameCount >= doneFrame; } }
	public string error { get { return null; } }
	public ParseInstance[] items { get; private set; }
}

static class Backend
{
	static string file { get { return Path.Combine(Application.persistentDataPath, "parse.json"); } }

	internal static Dictionary<string, List<Dictionary<string, string>>> Load()
	{
		if (!File.Exists(file)) return new Dictionary<string, List<Dictionary<string, string>>>();
		return System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(File.ReadAllText(file));
	}

	internal static List<Dictionary<string, string>> Objects(Dictionary<string, List<Dictionary<string, string>>> store, string path)
	{
		List<Dictionary<string, string>> objects;
		if (!store.TryGetValue(path, out objects)) store[path] = objects = new List<Dictionary<string, string>>();
		return objects;
	}

	internal static void Save(Dictionary<string, List<Dictionary<string, string>>> store)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(store));
	}

	internal static string Hash(string password)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
	}
}

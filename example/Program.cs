// The start: builds and loads the scene, then plays the host's part on commands read from standard input,
// one a line, each followed by a frame (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using iGUI;
using UnityEngine;

public static class Program
{
	public const float frameTime = 1.0f / 30;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Command(line)) return;
		Command("quit");
	}

	// Builds and loads the scene, runs its first frame, and reports the device and the unused animations.
	public static void Start()
	{
		Scene.Build();
		Engine.Load();
		Engine.Frame(frameTime);
		Console.WriteLine("Device: MAC " + MacAddress.GetMacAddress() + ", ID " + MacAddress.GetUniqueID());
		AppMain.instance.CheckForUnusedAnims();
	}

	// Runs one command; false once the application has quit.
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ', 3);
		if (words[0] == string.Empty) return true;
		Console.WriteLine("> " + line.Trim());
		string argument = words.Length > 1 ? words[1] : string.Empty;
		string text = words.Length > 2 ? words[2] : string.Empty;
		switch (words[0])
		{
			case "tap": Tap(argument); break;
			case "type": Type(argument, text); break;
			case "check": Check(argument, int.Parse(text)); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument)); Engine.Frame(frameTime); break;
			case "wait": Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
			case "rotate": Rotate(); break;
			case "screen": Console.Write(ScreenText()); break;
			case "quit": Engine.Quit(); return false;
			default: Console.WriteLine("Commands: tap NAME, type NAME TEXT, check NAME INDEX, key Escape|Return, wait SECONDS, rotate, screen, quit"); break;
		}
		return true;
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Engine.Frame(frameTime);
	}

	// The visible element of that name that takes input: not passive, nor inside a passive one.
	public static iGUIElement Find(string name)
	{
		iGUIElement found = Elements(Scene.root).FirstOrDefault(e => e.name == name && e.visible && !Passive(e));
		if (found == null) Console.WriteLine("No visible element \"" + name + "\"");
		return found;
	}

	static System.Collections.Generic.IEnumerable<iGUIElement> Elements(iGUIElement element)
	{
		yield return element;
		foreach (GameObject child in element.gameObject.Children)
		{
			iGUIElement e = child.GetComponent<iGUIElement>();
			if (e != null)
				foreach (iGUIElement d in Elements(e)) yield return d;
		}
	}

	static bool Passive(iGUIElement e)
	{
		return e.passive || (e.holder != null && Passive(e.holder));
	}

	// A finger down on the element for a frame, then up: ClickDown, then Click. A custom element sees the
	// touch itself and raises its own Click when the finger lifts inside it.
	static void Tap(string name)
	{
		iGUIElement element = Find(name);
		if (element == null) return;
		bool custom = element is iGUICustomElement;
		Input.mouseButton = true;
		Input.mousePosition = new Vector3(element.rect.x + element.rect.width / 2, Screen.height - element.rect.y - element.rect.height / 2, 0);
		if (!custom) element.raiseEvent("ClickDown");
		Engine.Frame(frameTime);
		Input.mouseButton = false;
		if (!custom) element.raiseEvent("Click");
		Engine.Frame(frameTime);
	}

	static void Type(string name, string text)
	{
		iGUIElement element = Find(name);
		if (element == null) return;
		element.raiseEvent("Focus");
		if (element is iGUITextfield) ((iGUITextfield)element).value = text;
		else if (element is iGUITextarea) ((iGUITextarea)element).value = text.Replace("\\n", "\n");
		else if (element is iGUINumberField) ((iGUINumberField)element).value = float.Parse(text, CultureInfo.InvariantCulture);
		else if (element is iGUIFloatHorizontalSlider) ((iGUIFloatHorizontalSlider)element).value = float.Parse(text, CultureInfo.InvariantCulture);
		element.raiseEvent("ValueChange");
		Engine.Frame(frameTime);
	}

	// Flips one box; in a one-choice group (all but the injuries) the others clear.
	static void Check(string name, int index)
	{
		iGUICheckboxGroup group = Find(name) as iGUICheckboxGroup;
		if (group == null) return;
		group.values[index] = !group.values[index];
		if (name != "injuries")
			for (int i = 0; i < group.values.Length; i++)
				if (i != index) group.values[i] = false;
		group.raiseEvent("ValueChange");
		Engine.Frame(frameTime);
	}

	static void Rotate()
	{
		Screen.orientation = Screen.orientation == ScreenOrientation.Portrait ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
		int width = Screen.width;
		Screen.width = Screen.height;
		Screen.height = width;
		Engine.Frame(frameTime);
		Console.WriteLine("Screen " + Screen.orientation + ", GUI root " + Scene.root.rect);
	}

	// The app's state, what is on the stage, and each visible element with its text or value.
	public static string ScreenText()
	{
		StringBuilder s = new StringBuilder();
		AppMain app = AppMain.instance;
		s.AppendLine("State: " + app.currentState + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		if (app.currentState == AppMain.AppState.Workout)
		{
			Animation body = WorkoutView.instance.bodyAnimator;
			foreach (AnimationState state in body)
				if (state.enabled && state.name != "Bind_Neutral")
					s.AppendLine("Trainer: " + state.name + " at " + state.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
			s.AppendLine("Props: " + string.Join(" ", Scene.stage.Children.Where(p => p.active && p.GetComponent<Animation>() == null).Select(p => p.name)));
		}
		Vector3 camera = CameraController.instance.transform.position;
		s.AppendLine("Camera: " + string.Join("", Scene.cameraPositions.Children.Where(p => p.transform.position.Equals(camera)).Select(p => p.name)));
		AudioSource music = MusicController.instance.audio;
		s.AppendLine("Music: " + (music.isPlaying ? music.clip.name + " at " + music.time.ToString("0.0", CultureInfo.InvariantCulture) + " s" : "stopped") + ", volume " + music.volume.ToString("0.00", CultureInfo.InvariantCulture) + (music.mute ? ", muted" : ""));
		foreach (View view in new View[] { WorkoutView.instance, CardioView.instance })
			if (view.audio.isPlaying) s.AppendLine("Voice: " + view.audio.clip.name);
		Print(s, Scene.root, 0);
		return s.ToString();
	}

	static void Print(StringBuilder s, iGUIElement element, int depth)
	{
		if (!element.gameObject.active || !element.enabled) return;
		string text = element.label.text;
		if (element is iGUITextfield) text = "\"" + ((iGUITextfield)element).value + "\"";
		if (element is iGUITextarea) text = "\"" + ((iGUITextarea)element).value.Replace("\n", "\\n") + "\"";
		if (element is iGUINumberField) text = ((iGUINumberField)element).value.ToString(CultureInfo.InvariantCulture);
		if (element is iGUICheckboxGroup) text = string.Concat(((iGUICheckboxGroup)element).values.Select(v => v ? "[x]" : "[ ]"));
		if (element is iGUIProgressBar) text = ((iGUIProgressBar)element).value.ToString("0.00", CultureInfo.InvariantCulture) + " / " + ((iGUIProgressBar)element).max.ToString("0.00", CultureInfo.InvariantCulture);
		if (element is iGUIImage && ((iGUIImage)element).image) text = (text + " image " + ((iGUIImage)element).image.name).Trim();
		if (element.opacity < 1) text += " (opacity " + element.opacity.ToString("0.00", CultureInfo.InvariantCulture) + ")";
		if (element.passive) text += " (passive)";
		s.AppendLine(new string(' ', depth * 2) + element.name + (text == string.Empty ? "" : ": " + text));
		foreach (GameObject child in element.gameObject.Children)
		{
			iGUIElement e = child.GetComponent<iGUIElement>();
			if (e != null) Print(s, e, depth + 1);
		}
	}
}

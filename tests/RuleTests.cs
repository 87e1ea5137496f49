/*
 * Drives the whole app through scripted taps, typing and waits, then checks what it plays, shows
 * and stores. App starts the app or opens a day, and Run feeds it steps in order. Results depend
 * on exact elapsed seconds, which Played steps through one frame at a time with Program.Wait.
 */
using System.Collections.Generic;
using System.IO;
using iGUI;
using UnityEngine;
using Xunit;
using Level = UserProfile.FitnessLevel;
using State = AppMain.AppState;

// The rules that the jobs rest on.
public class RuleTests
{
	// The clips that play over the coming seconds, each once in the order they start.
	static List<string> Played(float seconds)
	{
		List<string> played = new List<string>();
		// A clip counts again only after another clip has played in between. For example, a, a, b,
		// a gives a, b, a, and frames with no clip are skipped.
		for (float t = 0; t < seconds; t += Program.frameTime)
		{
			Program.Wait(Program.frameTime);
			string clip = App.playing;
			if (clip != null && (played.Count == 0 || played[played.Count - 1] != clip)) played.Add(clip);
		}
		return played;
	}

	static void StartAt(Level level)
	{
		App.Start();
		App.Run("wait 10");
		// The level is set after ten seconds of start-up, not before.
		UserProfile.instance.fitnessLevel = level;
	}

	[Theory]
	[InlineData(Level.Beginner, "side_stretch", "explain_5andhold")]
	[InlineData(Level.Intermediate, "arm_reach", "side_stretch")]
	[InlineData(Level.Advanced, "arm_reach", "explain_5andhold")]
	public void EachLevelPlaysOnlyTheClipsMeantForIt(Level level, string at4, string at6)
	{
		StartAt(level);
		App.Run("tap 1", "tap 1", "wait 4.2");
		Assert.Equal(at4, App.playing);
		App.Run("wait 2.1");
		Assert.Equal(at6, App.playing);
	}

	[Fact]
	public void WithoutAChoiceTheModifyClipsAreSkipped()
	{
		App.Day("1");
		App.Run("wait 8.2");
		// No modify clips play because no choice was made; compare plank_jack in the next test.
		Assert.Equal(new[] { "squat_start", "squat_hold", "squat_lower", "squat_exit", "chair_dips", "water_to_cardio", "cardio1", "cardio2",
			"kneel_to_stand", "water_break", "plank_start", "plank_exit", "plank_rest" }, Played(26).ToArray());
	}

	[Fact]
	public void TheSecondModifySetOffersItsOwnChoice()
	{
		App.Day("1");
		App.Run("wait 29", "tap modifyButton", "wait 0.3");
		// The second modify set offers no button named 2, and choosing 1 inserts plank_jack after
		// plank_exit.
		Assert.Null(Program.Find("2"));
		App.Run("tap 1");
		Assert.Equal(new[] { "plank_start", "plank_exit", "plank_jack", "plank_rest" }, Played(7).ToArray());
	}

	[Theory]
	[InlineData(Level.Unknown, "05_Coach_Cardio_Here we go_round 03")]
	[InlineData(Level.Intermediate, null)]
	[InlineData(Level.Advanced, "03_Coach_Cardio_Slow it down")]
	public void CardioCuesFallOnTheLevelsMinuteMarksOfUnpausedTime(Level level, string cue)
	{
		StartAt(level);
		// Play pauses and resumes the session. The 600 + 600.5 unpaused seconds show 20:00, and
		// the 30 paused seconds are not counted.
		App.Run("tap 1", "tap 4", "tap play", "wait 600", "tap play", "wait 30", "tap play", "wait 600.5");
		Assert.StartsWith("20:00:", App.Find<iGUILabel>("clock").label.text);
		Assert.Equal(cue, CardioView.instance.audio.clip == null ? null : CardioView.instance.audio.clip.name);
	}

	[Fact]
	public void ChangesAreFoundOnWholeNumbersAndTextOnly()
	{
		App.Start();
		// Saving 61 and then typing 61.9 counts as no change, since only whole numbers are
		// compared.
		App.Run("wait 10", "tap 2", "type weight 61", "tap save", "tap 2", "type weight 61.9", "tap back");
		Assert.Equal(State.MainMenu, App.state);
		App.Run("tap 3", "type goalWeight 0.5", "tap back");
		Assert.Equal(State.MainMenu, App.state);
		App.Run("tap 3", "type notes More rest", "tap back");
		Assert.Equal("Goals updated", App.Find<iGUILabel>("alertTitle").label.text);
		Assert.Null(Program.Find("save"));
		// A text change raises an alert with no save button, and answering no discards the notes.
		App.Run("tap no");
		Assert.Equal(string.Empty, UserProfile.instance.notes);
	}

	[Fact]
	public void OptionsReturnToTheScreenThatOpenedThemEvenAfterTheDisclaimer()
	{
		App.Day("2");
		App.Run("wait 1", "tap options", "tap disclaimer", "tap back", "tap back");
		Assert.Equal(State.Workout, App.state);
		Assert.Equal("march", App.playing);
	}

	[Fact]
	public void AnOldProfileVersionIsReplacedAndANewUserCreated()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "userprofile.ini"), "profile_version=0\ntimesRun=4\nfirstName=Old\n");
		File.WriteAllText(Path.Combine(folder, "playerprefs.json"), "{\"username\":\"old\",\"password\":\"old\"}");
		App.Start(folder);
		App.Run("wait 10");
		Assert.Contains("Replacing old profile", App.printed);
		Assert.Equal(string.Empty, UserProfile.instance.firstName);
		// The name is cleared, yet timesRun is one above the stored 4.
		Assert.Equal(5, UserProfile.instance.timesRun);
		Assert.NotEqual("old", PlayerPrefs.GetString("username"));
		Assert.Contains("Logged in", App.printed);
	}
}

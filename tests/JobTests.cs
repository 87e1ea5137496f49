/*
 * Exercises the program end to end. Each test starts it through App, in a new temporary data
 * folder or, to check what persists, an existing one. It then feeds text commands such as wait,
 * tap, type, check, key, rotate and quit, and asserts on the app state, on elements found by name,
 * on printed output and on files in the data folder. Times in a test add up across its wait
 * commands, and App.Day has already spent "wait 10" on the splash screens before it opens a day.
 * Some tests call scene singletons directly, to reach cases a tap does not.
 */
using System.IO;
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;
using State = AppMain.AppState;

// One test a job, through the example's scene and commands.
public class JobTests
{
	[Fact]
	public void StartCreatesAUserAndLandsOnTheMainMenuAfterTheSplashScreens()
	{
		App.Start();
		App.Run("wait 1");
		Assert.Equal(State.SplashScreen, App.state);
		Assert.True(App.Find<iGUIImage>("studioLogo").enabled);
		// 1 + 9 seconds is the same 10 seconds that App.Day and the other tests wait to get past
		// the splash screens.
		App.Run("wait 9");

		Assert.Equal(State.MainMenu, App.state);
		Assert.Equal("5andhold", AppMain.instance.workout.id);
		Assert.Contains("PlayFullScreenMovie: LantatroCinema_Intro_640X360.mp4", App.printed);
		Assert.Contains("Logged in", App.printed);
		Assert.True(PlayerPrefs.HasKey("username"));
		Assert.Contains("\"/users\"", File.ReadAllText(Path.Combine(App.data, "parse.json")));

		// Restarting in the same data folder must find the user stored by the first run, so this
		// time the profile is loaded rather than created.
		App.Run("quit");
		App.Start(App.data);
		Assert.Contains("Loaded profile", App.printed);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirViewsAndBackReturns()
	{
		App.Start();
		string[] expected = { "Days", "Profile", "Goals", "Nutrition" };
		App.Run("wait 10");
		// Button "i + 1" is expected to open the state named at expected[i], and each time Escape
		// must return to the main menu.
		for (int i = 0; i < 4; i++)
		{
			App.Run("tap " + (i + 1));
			Assert.Equal(expected[i], App.state.ToString());
			App.Run("key Escape");
			Assert.Equal(State.MainMenu, App.state);
		}

		// Profile and Goals stay closed while the profile is being sent to the backend.
		UserProfile.instance.firstName = "Ann";
		UserProfile.instance.UpdateProfile();
		// No wait runs between these calls, so no frame passes between UpdateProfile starting the
		// send and the two buttons being pressed.
		MainMenu.instance.ButtonClicked(App.Find<iGUIElement>("2"));
		MainMenu.instance.ButtonClicked(App.Find<iGUIElement>("3"));
		Assert.Equal(State.MainMenu, App.state);
	}

	[Fact]
	public void WorkoutDayPlaysItsClipsWithFrameCommandsAndFadesToTheMenu()
	{
		App.Day("1");
		Assert.Equal(State.Workout, App.state);
		Assert.Equal("Day 1 : Beginner", App.Find<iGUILabel>("title").label.text);
		Assert.True(WorkoutView.instance.chairDips.active);

		// 6.7 s into day 1 the explanation clip plays. Then 16.7 s brings chair dips, and by 51.7
		// s the day has faded back to the menu.
		App.Run("wait 6.7");
		Assert.Equal("explain_5andhold", App.playing);
		Assert.True(WorkoutView.instance.bottleHand.active);
		Assert.Equal("Explain_5andHold", WorkoutView.instance.audio.clip.name);
		// The music is expected to be turned down below 0.3 while the trainer's voice clip plays.
		Assert.True(MusicController.instance.audio.volume < 0.3f);
		Assert.Equal(1, App.Find<iGUIImage>("trainerPic").opacity);

		App.Run("wait 10");
		Assert.Equal("chair_dips", App.playing);
		Assert.True(WorkoutView.instance.chair.active);
		Assert.True(App.Find<iGUIProgressBar>("progress") == null);

		App.Run("wait 35");
		Assert.Equal(State.MainMenu, App.state);
		Assert.Contains("Analytics: finished Day 1", App.printed);
	}

	[Fact]
	public void ControlsPauseStepSeekFadeAndOpenOptions()
	{
		App.Day("2");
		App.Run("wait 4.5");
		// After 4.5 s untouched, the controls are expected to have faded out and moved to their
		// lowered rect.
		Assert.Equal(0, App.Find<iGUIPanel>("controlsPanel").opacity);
		Assert.Equal(WorkoutView.instance.controlsDown, App.Find<iGUIContainer>("controls").rect);

		App.Run("tap options", "check debugMode 0", "tap back");
		Assert.Equal(State.Workout, App.state);
		App.Run("tap play");
		Assert.True(WorkoutView.instance.paused);
		float paused = App.Find<iGUIProgressBar>("progress").value;
		App.Run("tap forward", "wait 1");
		// While paused, forward steps one 1/30 s frame, so progress grows by about 0.0333,
		// compared to 3 decimals. Rewind then steps back to the paused value.
		Assert.Equal(paused + 1 / 30f, App.Find<iGUIProgressBar>("progress").value, 3);
		App.Run("tap rewind");
		Assert.Equal(paused, App.Find<iGUIProgressBar>("progress").value, 3);

		// While playing, forward jumps further: more than 0.3 s past the paused point.
		App.Run("tap play", "tap forward");
		Assert.False(WorkoutView.instance.paused);
		Assert.True(App.Find<iGUIProgressBar>("progress").value > paused + 0.3f);
		App.Run("type scrub 23");
		Assert.Equal("chair_dips", App.playing);
		Assert.Equal(23f, App.Find<iGUIProgressBar>("progress").value, 1);
		// Scrubbing back to 7.6 s lands in the explanation clip. Its audio must sit between 1.6 −
		// 10/30 ≈ 1.267 s and 0.05 s above that, that is ten 1/30 s steps before 1.6 s.
		App.Run("type scrub 7.6");
		Assert.Equal("explain_5andhold", App.playing);
		Assert.InRange(WorkoutView.instance.audio.time, 1.6f - 10 / 30f, 1.6f - 10 / 30f + 0.05f);
	}

	[Fact]
	public void ModifyChoicePlaysItsExitClipAndSkipsTheRest()
	{
		App.Day("1");
		App.Run("wait 8.8");
		Assert.Equal(WorkoutView.instance.modifyStage1, App.Find<iGUIContainer>("modify").rect);
		App.Run("tap modifyButton", "wait 0.3");
		Assert.Equal(WorkoutView.instance.modifyStage2, App.Find<iGUIContainer>("modify").rect);
		// After the third tap and choice 2, only squat_hold, wide_squat and staggered_squat may be
		// reported skipped, while close_squat and squat_lower play.
		App.Run("tap modifyButton", "tap modifyButton", "tap 2", "wait 12");

		Assert.Contains("Skip: squat_hold", App.printed);
		Assert.Contains("Skip: wide_squat", App.printed);
		Assert.Contains("Skip: staggered_squat", App.printed);
		Assert.DoesNotContain("Skip: close_squat", App.printed);
		Assert.DoesNotContain("Skip: squat_lower", App.printed);
		Assert.Equal(WorkoutView.instance.modifyHidden, App.Find<iGUIContainer>("modify").rect);
	}

	[Fact]
	public void BackAsksBeforeEndingAWorkoutOrCardioAndAFinishedClipLeavesAtOnce()
	{
		App.Day("3");
		App.Run("tap back");
		Assert.Equal("End workout", App.Find<iGUILabel>("alertTitle").label.text);
		Assert.True(WorkoutView.instance.paused);
		// While the end alert is up, no play button is found, so the paused workout cannot be
		// resumed behind it.
		Assert.Null(Program.Find("play"));
		App.Run("tap no");
		Assert.False(WorkoutView.instance.paused);
		App.Run("tap back", "tap yes");
		Assert.Equal(State.Days, App.state);

		// Cardio day 4 asks before ending in the same way.
		App.Run("tap 4", "tap back", "tap yes");
		Assert.Equal(State.Days, App.state);

		// By 46 s into day 1 its clips have played out, so Escape leaves for Days at once and no
		// yes button exists.
		App.Run("tap 1", "wait 46", "key Escape");
		Assert.Equal(State.Days, App.state);
		Assert.Null(Program.Find("yes"));
	}

	[Fact]
	public void CardioRunsItsCuesOnTheClockAndFadesToTheMenu()
	{
		App.Day("4");
		App.Run("wait 5");
		// The clock stays at zero until play is tapped.
		Assert.Equal("00:00:00", App.Find<iGUILabel>("clock").label.text);
		Assert.Equal("Coach_Cardio_Opening", CardioView.instance.audio.clip.name);

		App.Run("tap play", "wait 301");
		// 301 s is 5 min 1 s, shown as "05:01:0" followed by further digits. During the coach's
		// cue the music is expected to drop to 0.05.
		Assert.Equal("05:01:0", App.Find<iGUILabel>("clock").label.text.Substring(0, 7));
		Assert.Equal("01_Coach_Cardio_Faster Pace", CardioView.instance.audio.clip.name);
		Assert.Equal(0.05f, MusicController.instance.audio.volume, 2);
		// Pausing, asking to leave and answering no must leave the coach's audio playing.
		App.Run("tap play", "tap back", "tap no");
		Assert.True(CardioView.instance.audio.isPlaying);

		// The waits since play now total 1861 s, when the closing cue plays. The menu comes only
		// after a further 300 s plus 6 s of fading.
		App.Run("wait 1560");
		Assert.Equal("07_Coach_Cardio_And thats it", CardioView.instance.audio.clip.name);
		App.Run("wait 300");
		Assert.Equal(State.Cardio, App.state);
		App.Run("wait 6");
		Assert.Equal(State.MainMenu, App.state);
		Assert.Contains("Analytics: finished cardio", App.printed);
	}

	[Fact]
	public void ProfileEditsAreSavedOrDiscardedOnBack()
	{
		App.Start();
		App.Run("wait 10", "tap 2", "type firstName Ann", "check gender 1", "type heightFeet 5", "type heightInches 7",
			"check fitnessLevel 2", "check injuries 0", "check injuries 2", "tap back");
		Assert.Equal("Save changes?", App.Find<iGUILabel>("alertMessage").label.text);
		App.Run("tap yes", "tap 2");
		Assert.Equal("Ann", App.Find<iGUITextfield>("firstName").value);
		Assert.Equal(new[] { false, true }, App.Find<iGUICheckboxGroup>("gender").values);
		Assert.Equal(67, UserProfile.instance.height);
		Assert.Equal(UserProfile.FitnessLevel.Advanced, UserProfile.instance.fitnessLevel);
		Assert.Equal(new[] { true, false, true }, App.Find<iGUICheckboxGroup>("injuries").values);

		// An edit answered no on back is discarded, so the last name stays empty. Going back with
		// no edits leaves without an alert.
		App.Run("type lastName Lee", "tap back", "tap no");
		Assert.Equal(State.MainMenu, App.state);
		Assert.Equal(string.Empty, UserProfile.instance.lastName);
		App.Run("tap 2", "tap back");
		Assert.Equal(State.MainMenu, App.state);
	}

	[Fact]
	public void GoalEditsAreSavedAndShownAgain()
	{
		App.Start();
		// The command's backslash-n is expected to reach the notes field as a real newline.
		App.Run("wait 10", "tap 3", "type goalWeight 58", "type pushups 20", "type notes Run\\nStretch", "tap save", "tap 3");
		Assert.Equal(58, App.Find<iGUINumberField>("goalWeight").value);
		Assert.Equal(20, UserProfile.instance.pushupsAtOneTime);
		Assert.Equal("Run\nStretch", App.Find<iGUITextarea>("notes").value);
		// Escape with an unsaved edit asks, and yes saves it.
		App.Run("type workoutsPerWeek 3", "key Escape", "tap yes");
		Assert.Equal(3, UserProfile.instance.workoutsPerWeek);
	}

	[Fact]
	public void NutritionOpensAndItsBackButtonReturns()
	{
		App.Start();
		App.Run("wait 10", "tap 4");
		Assert.Equal(State.Nutrition, App.state);
		App.Run("tap back");
		Assert.Equal(State.MainMenu, App.state);
	}

	[Fact]
	public void OptionsSetTheProfileAndAreSavedOnClose()
	{
		App.Start();
		App.Run("wait 10", "tap options");
		Assert.NotNull(Program.Find("debugMode"));
		// Box 1 of the three sound and title options turns each off, while box 0 of debugMode
		// turns the debug info on, which App.Start set off.
		App.Run("check trainerVoice 1", "check music 1", "check exerciseTitles 1", "check debugMode 0", "tap back");
		Assert.Equal(State.MainMenu, App.state);
		Assert.False(UserProfile.instance.trainerVoice || UserProfile.instance.music || UserProfile.instance.exerciseTitles);
		Assert.True(AppMain.showDebugInfo);
		// Closing options writes the profile's ini file in the data folder.
		Assert.Contains("music=False", File.ReadAllText(Path.Combine(App.data, "userprofile.ini")));
	}

	[Fact]
	public void DisclaimerShowsItsTextSizedToFitAndBackReturnsToOptions()
	{
		App.Start();
		App.Run("wait 10", "tap options", "tap disclaimer");
		iGUITextarea text = App.Find<iGUITextarea>("disclaimerText");
		Assert.StartsWith("Consult your doctor", text.value);
		// The text area's height must be what its style computes for the text at width 400, and
		// more than 24.
		Assert.Equal(text.style.CalcHeight(new GUIContent(text.value), 400), text.rect.height);
		Assert.True(text.rect.height > 24);
		App.Run("tap back");
		Assert.Equal(State.Options, App.state);
	}

	[Fact]
	public void MusicLoopsTheSongsWithCreditsAndTheLinkOpens()
	{
		App.Day("1");
		Assert.Equal("Song1", MusicController.instance.audio.clip.name);
		App.Run("wait 1");
		Assert.Equal("Morning Run", App.Find<iGUILabel>("song").label.text);
		Assert.Equal(1, App.Find<iGUIContainer>("songInfo").opacity);
		// Five seconds after the day opens, the credit has switched to the album link, which the
		// tap then opens.
		App.Run("wait 4");
		Assert.Equal("Click here \"That Noise\"", App.Find<iGUILabel>("album").label.text);
		App.Run("tap songLink");
		Assert.Contains("OpenURL: https://itunes.apple.com/", App.printed);
		App.Run("tap options", "check music 1", "tap back");
		Assert.Equal(State.Workout, App.state);
		// Turning music off in options mutes the player without stopping the song list.
		Assert.True(MusicController.instance.audio.mute);

		App.Run("wait 16");
		Assert.Equal("Song2", MusicController.instance.audio.clip.name);
		App.Run("wait 20");
		// Only the output after the first "Song2" line is searched, so finding Song1 there proves
		// the list loops back to its start.
		Assert.Contains("Playing song: Song1", App.printed.Substring(App.printed.IndexOf("Playing song: Song2")));


	}

	[Fact]
	public void RewardOfferShowsTheOfferAndRedeemsWithTheStoredEmail()
	{
		App.Start();
		// The email saved with the profile before day 1 lets redeem claim at once, with no email
		// form.
		App.Run("wait 10", "tap 2", "type email ann@example.com", "tap save", "tap 1", "tap 1", "wait 41.5");
		Assert.Equal("Well done on day 1! A reward is waiting.", App.Find<iGUITextarea>("rewardText").value);
		Assert.NotNull(App.Find<iGUIImage>("rewardImage").image);
		int claims = OfferService.claims.Count;
		App.Run("tap redeem");
		Assert.Null(Program.Find("rewardText"));
		Assert.Null(Program.Find("ok"));
		Assert.Equal(claims + 1, OfferService.claims.Count);
		// claims[claims] is the entry added by this redeem, since the count was taken just before
		// it.
		Assert.Contains("\"email\":\"ann@example.com\"", OfferService.claims[claims]);
	}

	[Fact]
	public void EmailFormPausesTheWorkoutChecksTheAddressAndRedeems()
	{
		App.Day("1");
		// With no stored email, redeem opens the email form and pauses the workout.
		App.Run("wait 41.5", "tap redeem");
		Assert.True(WorkoutView.instance.paused);
		Assert.NotNull(Program.Find("emailHint"));
		// An address without a valid form shows the error in place of the hint and sends nothing.
		App.Run("type email nobody", "tap ok");
		Assert.NotNull(Program.Find("emailError"));
		Assert.Null(Program.Find("emailHint"));
		int claims = OfferService.claims.Count;
		// Return submits like ok. One more frame closes the form, resumes the workout, stores the
		// address and adds one claim.
		App.Run("type email ann@example.com", "key Return", "wait 0.1");
		Assert.Null(Program.Find("email"));
		Assert.False(WorkoutView.instance.paused);
		Assert.Equal("ann@example.com", UserProfile.instance.email);
		Assert.Equal(claims + 1, OfferService.claims.Count);

		// Escape and cancel must each close a reopened form, and the workout must stay unpaused.
		EmailForm.instance.Show();
		App.Run("key Escape", "wait 0.1");
		Assert.Null(Program.Find("ok"));
		EmailForm.instance.Show();
		App.Run("tap cancel");
		Assert.Null(Program.Find("ok"));
		Assert.False(WorkoutView.instance.paused);
	}

	[Fact]
	public void ProfileIsSyncedAndRestoredFromTheBackendAtTheNextStart()
	{
		App.Start();
		App.Run("wait 10", "tap 2", "type firstName Ann", "tap save", "wait 0.1", "tap 3", "type goalWeight 60", "tap save", "wait 0.1");
		string backend = File.ReadAllText(Path.Combine(App.data, "parse.json"));
		Assert.Contains("\"firstName\":\"Ann\"", backend);
		Assert.Contains("\"goalWeight\":\"60\"", backend);
		App.Run("quit");

		// Without the local ini, the next start must restore the profile from the backend file and
		// write the ini again.
		File.Delete(Path.Combine(App.data, "userprofile.ini"));
		App.Start(App.data);
		App.Run("wait 10");
		Assert.Contains("Loading existing profile", App.printed);
		Assert.Equal("Ann", UserProfile.instance.firstName);
		Assert.Equal(60, UserProfile.instance.goalWeight);
		Assert.True(File.Exists(Path.Combine(App.data, "userprofile.ini")));

		UserProfile.instance.lastName = "Lee";
		// Pausing the app is expected to save the profile at once, with the unsaved last name
		// included.
		Engine.Pause(true);
		Assert.Contains("lastName=Lee", File.ReadAllText(Path.Combine(App.data, "userprofile.ini")));
	}

	[Fact]
	public void LoadingDialogBeginsTheAppOnceLoadedAndTheStatusPanelNeedsDebugInfo()
	{
		App.Start();
		App.Run("wait 10");
		LoadingDialog.instance.Show();
		Assert.Equal(State.Loading, App.state);
		// One frame after showing, the loading dialog hands back to the main menu.
		App.Run("wait 0.1");
		Assert.Equal(State.MainMenu, App.state);

		// The status label is only found while debug info is shown.
		LoadingPanel.instance.Show("Busy");
		Assert.Null(Program.Find("status"));
		AppMain.showDebugInfo = true;
		LoadingPanel.instance.Show("Busy");
		Assert.Equal("Busy", App.Find<iGUILabel>("status").label.text);
	}

	[Fact]
	public void ScreenFadeChangesStateAfterTheFade()
	{
		App.Start();
		App.Run("wait 10");
		ScreenFade.instance.FadeOut(1, State.Days);
		// Halfway through a 1 s fade the state has not changed yet, and opacity is mid-way (0.5 if
		// linear, 0.3 to 0.7 allowed). By 1.1 s the state has switched and the panel is disabled.
		App.Run("wait 0.5");
		Assert.Equal(State.MainMenu, App.state);
		Assert.InRange(ScreenFade.instance.panel.opacity, 0.3f, 0.7f);
		App.Run("wait 0.6");
		Assert.Equal(State.Days, App.state);
		Assert.False(ScreenFade.instance.panel.enabled);

		// A fade in changes state the same way.
		ScreenFade.instance.FadeIn(1, State.MainMenu);
		App.Run("wait 1.1");
		Assert.Equal(State.MainMenu, App.state);
		Assert.False(ScreenFade.instance.panel.enabled);
	}

	[Fact]
	public void RotationIsPassedOnAndTheGuiRelaid()
	{
		App.Start();
		App.Run("wait 10", "rotate");
		Assert.Equal(ScreenOrientation.Portrait, AppMain.instance.orientation);
		// App.Start set a 1280 × 800 screen, so after turning, the root is laid out 800 wide and
		// 1280 high.
		Assert.Equal(new Rect(0, 0, 800, 1280), Scene.root.rect);
	}

	[Fact]
	public void DeviceIdsAreTheMacAddressAndAStoredUniqueId()
	{
		App.Start();
		// Six lowercase hex pairs joined by colons.
		Assert.Matches("^([0-9a-f]{2}:){5}[0-9a-f]{2}$", MacAddress.GetMacAddress());
		string id = MacAddress.GetUniqueID();
		Assert.StartsWith("English-LinuxPlayer-", id);
		// The id is made once, kept under "ID" in PlayerPrefs, and still the same after 2200 s.
		Assert.Equal(id, MacAddress.GetUniqueID());
		Assert.Equal(id, PlayerPrefs.GetString("ID"));
		App.Run("wait 2200");
		Assert.Equal(id, MacAddress.GetUniqueID());
	}

	[Fact]
	public void CustomControlsDrawAndClickUnlessDragged()
	{
		App.Start();
		App.Run("wait 10", "tap 4");
		Assert.Contains(GUI.drawn, d => d.StartsWith("Box ") && d.EndsWith(" Nutrition"));
		Assert.Contains(GUI.drawn, d => d.StartsWith("DrawTexture ") && d.EndsWith(" arrow"));
		// A drag that starts on a button must not click it, so the state stays Nutrition.
		Drag(App.Find<iGUIElement>("back"));
		Assert.Equal(State.Nutrition, App.state);
		App.Run("tap back", "wait 0.1");
		Assert.Contains(GUI.drawn, d => d.StartsWith("DrawTextureWithTexCoords ") && d.EndsWith("(0, 0, 5, 0.375)"));

		App.Run("tap 1");
		Assert.Contains(GUI.drawn, d => d.StartsWith("Toggle "));
		// The same holds for a day button, which then opens the workout when tapped.
		Drag(App.Find<iGUIElement>("1"));
		Assert.Equal(State.Days, App.state);
		App.Run("tap 1");
		Assert.Equal(State.Workout, App.state);
	}

	// A touch that begins on the element (screen positions count up from the bottom) and moves 100 px along it.
	static void Drag(iGUIElement element)
	{
		// The touch starts 10 px inside the element's top-left corner. For example, rect y 100 on
		// the 800-high screen gives touch y 690.
		Vector2 at = new Vector2(element.rect.x + 10, Screen.height - element.rect.y - 10);
		Input.touches = new[] { new Touch { position = at } };
		// Each touch step lasts 0.04 s: touch down, move 100 px right, lift, then no touch at all.
		App.Run("wait 0.04");
		Input.touches = new[] { new Touch { position = new Vector2(at.x + 100, at.y) } };
		App.Run("wait 0.04");
		Input.touches = new[] { new Touch { position = new Vector2(at.x + 100, at.y), phase = TouchPhase.Ended } };
		App.Run("wait 0.04");
		Input.touches = new Touch[0];
		App.Run("wait 0.04");
	}

	[Fact]
	public void PublicHelpersMoveReportOpenAndLink()
	{
		App.Start();
		Assert.Contains("Unused anim: Bind_Neutral", App.printed);
		Assert.Same(Object.FindObjectOfType(typeof(iGUICode_AndroidScene0)), iGUICode_AndroidScene0.getInstance());

		GameObject target = new GameObject("target");
		// A 1 s linear move from x 0 to 2 should be near 1 after 0.5 s and exactly 2 once 1.1 s
		// have passed.
		Evrenia.iTween_Extensions.MoveTo(target, new Vector3(2, 0, 0), 1, 0, EaseType.linear, Scene.stage, "OnMoved", null);
		App.Run("wait 0.5");
		Assert.Equal(1, target.transform.position.x, 1);
		App.Run("wait 0.6");
		Assert.Equal(2, target.transform.position.x);

		// Editing the email and age fields must open the keyboard types EmailAddress and NumberPad
		// with the fields' current values. No discards those edits before options opens the
		// website.
		App.Run("wait 10", "tap 2", "type email a@b.co", "type age 30", "tap back", "tap no", "tap options", "tap website");
		Assert.Contains("TouchScreenKeyboard.Open: EmailAddress \"\"", App.printed);
		Assert.Contains("TouchScreenKeyboard.Open: NumberPad \"0\"", App.printed);
		Assert.Contains("OpenURL: http://www.fitness-trainer.example", App.printed);
	}
}

// The scene that Unity's editor would hold for the app: one GameObject per script with the fields it reads,
// the iGUI element tree under one root with each event wired to its iGUICode_Evolve handler, the trainer's
// body with a blank animation clip for every anim that Workouts.xml names, props, camera positions and
// blank pictures.
using System.Collections.Generic;
using System.Xml;
using iGUI;
using UnityEngine;

public static class Scene
{
	public static iGUIRoot root;
	public static GameObject stage;
	public static GameObject cameraPositions;
	static iGUICode_Evolve code;
	static int row;

	public static void Build()
	{
		row = 0;
		GameObject app = new GameObject("App");
		app.AddComponent<AppMain>();
		app.AddComponent<UserProfile>();
		code = app.AddComponent<iGUICode_Evolve>();
		iGUICode_AndroidScene0 scene0 = new GameObject("Scene0").AddComponent<iGUICode_AndroidScene0>();

		root = new GameObject("root").AddComponent<iGUIRoot>();
		root.refreshRect();
		code.root = scene0.root = root;
		scene0.loadingIndicator1 = Add<iGUILoadingIndicator>(root, "loadingIndicator");
		scene0.loadingIndicator1.enabled = false;

		stage = new GameObject("Stage");
		cameraPositions = new GameObject("CameraPositions");
		BuildSplash();
		BuildMainMenu();
		BuildDays();
		BuildWorkout();
		BuildCardio();
		BuildProfile();
		BuildGoals();
		BuildNutrition();
		BuildOptions();
		BuildOverlays();
		BuildMusic();
	}

	static void BuildSplash()
	{
		SplashScreenView splash = View<SplashScreenView>("splashView");
		splash.screens = new iGUIElement[3];
		string[] names = { "companyLogo", "studioLogo", "titleScreen" };
		for (int i = 0; i < names.Length; i++)
		{
			iGUIImage screen = Add<iGUIImage>(splash.panel, names[i]);
			screen.image = Blank(names[i], 1280, 800);
			splash.screens[i] = screen;
		}
	}

	static void BuildMainMenu()
	{
		MainMenu menu = View<MainMenu>("mainMenuView");
		iGUIMyTile background = Add<iGUIMyTile>(menu.panel, "background");
		background.texture = Blank("tile", 64, 64);
		menu.listBox = Add<iGUIListBox>(menu.panel, "menu");
		string[] labels = { "Days", "Profile", "Goals", "Nutrition" };
		for (int i = 0; i < labels.Length; i++)
			On(Add<iGUIButton>(menu.listBox, (i + 1).ToString(), labels[i]), "Click", "MainMenuButton_Click");
		On(Add<iGUIButton>(menu.panel, "options", "Options"), "Click", "Options_Click");
	}

	static void BuildDays()
	{
		DayView days = View<DayView>("dayView");
		iGUICheckmarkButton day1 = Add<iGUICheckmarkButton>(days.panel, "1", "Day 1");
		On(day1, "Click", "DayViewButton_Click");
		string[] labels = { "Day 2", "Day 3", "Cardio" };
		for (int i = 0; i < labels.Length; i++)
			On(Add<iGUIButton>(days.panel, (i + 2).ToString(), labels[i]), "Click", "DayViewButton_Click");
		On(Add<iGUIButton>(days.panel, "back", "Back"), "Click", "BackButton_Click");
	}

	static void BuildWorkout()
	{
		WorkoutView workout = View<WorkoutView>("workoutView");
		workout.gameObject.AddComponent<AudioSource>();
		workout.startCamera = "Front";

		workout.topContainer = Add<iGUIContainer>(workout.panel, "top");
		workout.titleShown = new Rect(0, 0, 1280, 80);
		workout.titleHidden = new Rect(0, -80, 1280, 80);
		workout.titlePanel = Add<iGUIPanel>(workout.topContainer, "titlePanel");
		workout.titleLabel = Add<iGUILabel>(workout.titlePanel, "title");

		workout.controlsContainer = Add<iGUIContainer>(workout.panel, "controls");
		workout.controlsUp = new Rect(0, 700, 1280, 100);
		workout.controlsDown = new Rect(0, 800, 1280, 100);
		workout.controlsPanel = Add<iGUIPanel>(workout.controlsContainer, "controlsPanel");
		workout.playButton = Add<iGUIButton>(workout.controlsPanel, "play", "Play/Pause");
		On(workout.playButton, "Click", "PlayButton_Click");
		workout.playNormal = Blank("play", 64, 64);
		workout.playPressed = Blank("playPressed", 64, 64);
		workout.pauseNormal = Blank("pause", 64, 64);
		workout.pausePressed = Blank("pausePressed", 64, 64);
		workout.forwardButton = Add<iGUIButton>(workout.controlsPanel, "forward", ">>");
		On(workout.forwardButton, "ClickDown", "FastForward_ClickDown");
		On(workout.forwardButton, "Click", "FastForward_Click");
		workout.backwardButton = Add<iGUIButton>(workout.controlsPanel, "rewind", "<<");
		On(workout.backwardButton, "ClickDown", "Rewind_ClickDown");
		On(workout.backwardButton, "Click", "Rewind_Click");
		On(Add<iGUIButton>(workout.controlsPanel, "back", "Back"), "Click", "workoutBackButton_Click");
		On(Add<iGUIButton>(workout.controlsPanel, "options", "Options"), "Click", "Options_Click");
		workout.scrubBarPanel = Add<iGUIPanel>(workout.controlsPanel, "scrubBarPanel");
		workout.progressBar = Add<iGUIProgressBar>(workout.scrubBarPanel, "progress");
		workout.scrubBar = Add<iGUIFloatHorizontalSlider>(workout.scrubBarPanel, "scrub");
		On(workout.scrubBar, "ValueChange", "scrubBar_ValueChange");

		workout.trainerPic = Add<iGUIImage>(workout.panel, "trainerPic");
		workout.trainerPics = new Texture[] { Blank("trainer1", 128, 128), Blank("trainer2", 128, 128) };

		workout.modifyContainer = Add<iGUIContainer>(workout.panel, "modify");
		workout.modifyHidden = new Rect(1280, 200, 300, 300);
		workout.modifyStage1 = new Rect(1180, 200, 300, 300);
		workout.modifyStage2 = new Rect(980, 200, 300, 300);
		workout.modifyButton = Add<iGUIImage>(workout.modifyContainer, "modifyButton", "Modify");
		On(workout.modifyButton, "Click", "modifyButton_Click");
		workout.modifySet1 = Add<iGUIContainer>(workout.modifyContainer, "modifySet1");
		string[] choices = { "Wide squats", "Close squats", "Staggered squats" };
		for (int i = 0; i < choices.Length; i++)
			On(Add<iGUIButton>(workout.modifySet1, (i + 1).ToString(), choices[i]), "Click", "ModifyExercise_Click");
		workout.modifySet2 = Add<iGUIContainer>(workout.modifyContainer, "modifySet2");
		On(Add<iGUIButton>(workout.modifySet2, "1", "Plank jacks"), "Click", "ModifyExercise_Click");

		workout.debugInfo = Add<iGUIContainer>(workout.panel, "debugInfo");
		workout.animNameLabel = Add<iGUILabel>(workout.debugInfo, "animName");
		workout.totalTimeLabel = Add<iGUILabel>(workout.debugInfo, "totalTime");
		workout.animTimeLabel = Add<iGUILabel>(workout.debugInfo, "animTime");
		workout.animFrameLabel = Add<iGUILabel>(workout.debugInfo, "animFrame");

		// The 3D stage: the trainer's body and the props; and the camera with its positions.
		GameObject body = Prop("Trainer");
		workout.bodyAnimator = body.AddComponent<Animation>();
		foreach (string anim in AnimNames())
			workout.bodyAnimator.AddClip(new AnimationClip(anim, 2.0f, 30), anim);
		workout.bodyAnimator.AddClip(new AnimationClip("Bind_Neutral", 1.0f, 30), "Bind_Neutral");
		workout.chair = Prop("chair");
		workout.chairFloor = Prop("chairFloor");
		workout.chairDips = Prop("chairDips");
		workout.chairCenter = Prop("chairCenter");
		workout.bottleHand = Prop("bottleHand");
		workout.bottleTopHand = Prop("bottleTopHand");
		workout.bottleFloor = Prop("bottleFloor");
		workout.leftWeight = Prop("leftWeight");
		workout.rightWeight = Prop("rightWeight");
		workout.leftWeightFloor = Prop("leftWeightFloor");
		workout.rightWeightFloor = Prop("rightWeightFloor");

		CameraController camera = new GameObject("Camera").AddComponent<CameraController>();
		camera.cameraPositions = new GameObject[] { CameraPosition("Front", 0, 1, 5), CameraPosition("Side", 5, 1, 0), CameraPosition("Top", 0, 6, 1) };
	}

	// Every animation state the workouts name: "anim", or "anim1".."animN" where anims="N".
	static List<string> AnimNames()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("Workouts")).text);
		List<string> names = new List<string>();
		foreach (XmlElement anim in doc.SelectNodes("//anim[@anim]"))
		{
			string name = anim.GetAttribute("anim");
			int count = anim.HasAttribute("anims") ? int.Parse(anim.GetAttribute("anims")) : 0;
			for (int i = count == 0 ? 0 : 1; i <= count; i++)
			{
				string state = count == 0 ? name : name + i;
				if (!names.Contains(state)) names.Add(state);
			}
		}
		return names;
	}

	static void BuildCardio()
	{
		CardioView cardio = View<CardioView>("cardioView");
		cardio.gameObject.AddComponent<AudioSource>();
		cardio.timeLabel = Add<iGUILabel>(cardio.panel, "clock");
		cardio.play = Blank("play", 64, 64);
		cardio.pause = Blank("pause", 64, 64);
		cardio.playButton = Add<iGUIButton>(cardio.panel, "play", "Play/Pause");
		On(cardio.playButton, "Click", "CardioButton_Click");
		On(Add<iGUIButton>(cardio.panel, "back", "Back"), "Click", "cardioBackButton_Click");
	}

	static void BuildProfile()
	{
		ProfileView profile = View<ProfileView>("profileView");
		profile.firstName = Field<iGUITextfield>(profile.panel, "firstName", "Profile_FirstName_Focus");
		profile.lastName = Field<iGUITextfield>(profile.panel, "lastName", "Profile_LastName_Focus");
		profile.email = Field<iGUITextfield>(profile.panel, "email", "Profile_Email_Focus");
		profile.gender = Group(profile.panel, "gender", 2);
		profile.age = Field<iGUINumberField>(profile.panel, "age", "Profile_Age_Focus");
		profile.weight = Field<iGUINumberField>(profile.panel, "weight", "Profile_Weight_Focus");
		profile.height_feet = Field<iGUINumberField>(profile.panel, "heightFeet", "Profile_Height_Feet_Focus");
		profile.height_inches = Field<iGUINumberField>(profile.panel, "heightInches", "Profile_Height_Inches_Focus");
		profile.fitnessLevel = Group(profile.panel, "fitnessLevel", 3);
		profile.injuries = Group(profile.panel, "injuries", 3);
		On(Add<iGUIButton>(profile.panel, "save", "Save"), "Click", "SaveProfile_Click");
		On(Add<iGUIButton>(profile.panel, "back", "Back"), "Click", "Profile_BackButton_Click");
	}

	static void BuildGoals()
	{
		GoalView goals = View<GoalView>("goalsView");
		goals.startingWeight = Field<iGUINumberField>(goals.panel, "startingWeight", "Goals_StartingWeight_Focus");
		goals.goalWeight = Field<iGUINumberField>(goals.panel, "goalWeight", "Goals_GoalWeight_Focus");
		goals.workoutsPerWeek = Field<iGUINumberField>(goals.panel, "workoutsPerWeek", "Goals_WorkoutsPerWeek_Focus");
		goals.pushups = Field<iGUINumberField>(goals.panel, "pushups", "Goals_Pushups_Focus");
		goals.notes = Field<iGUITextarea>(goals.panel, "notes", "Goals_Notes_Focus");
		On(Add<iGUIButton>(goals.panel, "save", "Save"), "Click", "SaveGoals_Click");
		On(Add<iGUIButton>(goals.panel, "back", "Back"), "Click", "Goals_BackButton_Click");
	}

	static void BuildNutrition()
	{
		NutritionView nutrition = View<NutritionView>("nutritionView");
		nutrition.listBox = Add<iGUIListBox>(nutrition.panel, "tips");
		iGUIMyContainer box = Add<iGUIMyContainer>(nutrition.listBox, "tipsBox", "Nutrition");
		Add<iGUILabel>(box, "tip1", "Drink water before, during and after a workout.");
		Add<iGUILabel>(box, "tip2", "Eat protein and vegetables with every meal.");
		iGUIImageButton back = Add<iGUIImageButton>(nutrition.panel, "back", "Back");
		back.image = Blank("arrow", 16, 16);
		On(back, "Click", "BackButton_Click");
	}

	static void BuildOptions()
	{
		OptionsView options = View<OptionsView>("optionsView");
		options.allowDebugMode = true;
		options.trainerVoice = Group(options.panel, "trainerVoice", 2);
		On(options.trainerVoice, "ValueChange", "TrainerVoice_ValueChange");
		options.music = Group(options.panel, "music", 2);
		On(options.music, "ValueChange", "Music_ValueChange");
		options.exerciseTitles = Group(options.panel, "exerciseTitles", 2);
		On(options.exerciseTitles, "ValueChange", "ExerciseTitles_ValueChange");
		options.debugModeContainer = Add<iGUIContainer>(options.panel, "debugModeBox");
		options.debugMode = Group(options.debugModeContainer, "debugMode", 2);
		On(options.debugMode, "ValueChange", "DebugMode_ValueChange");
		On(Add<iGUIButton>(options.panel, "disclaimer", "Disclaimer"), "Click", "Disclaimer_Click");
		On(Add<iGUIButton>(options.panel, "website", "Website"), "Click", "WebLink_Click");
		On(Add<iGUIButton>(options.panel, "back", "Back"), "Click", "OptionsBackButton_Click");

		DisclaimerView disclaimerView = View<DisclaimerView>("disclaimerView");
		disclaimerView.listBox = Add<iGUIListBox>(disclaimerView.panel, "disclaimerList");
		disclaimerView.textArea = Add<iGUITextarea>(disclaimerView.listBox, "disclaimerText");
		disclaimerView.textArea.positionAndSize = new Rect(0, 0, 400, 20);
		On(Add<iGUIButton>(disclaimerView.panel, "back", "Back"), "Click", "BackButton_Click");

		LoadingDialog loading = View<LoadingDialog>("loadingView");
		Add<iGUILabel>(loading.panel, "loadingText", "Loading...");
		On(Add<iGUIButton>(loading.panel, "start", "Start"), "Click", "StartButton_Click");
	}

	// Views shown over the others: the status panel, the fade, the question, the reward offer and the e-mail form.
	static void BuildOverlays()
	{
		LoadingPanel status = View<LoadingPanel>("statusPanel");
		status.label = Add<iGUILabel>(status.panel, "status");

		AlertDialog alert = View<AlertDialog>("alertView");
		alert.titleLabel = Add<iGUILabel>(alert.panel, "alertTitle");
		alert.messageLabel = Add<iGUILabel>(alert.panel, "alertMessage");
		On(Add<iGUIButton>(alert.panel, "yes", "Yes"), "Click", "AlertDialog_YesButton_Click");
		On(Add<iGUIButton>(alert.panel, "no", "No"), "Click", "AlertDialog_NoButton_Click");

		AvoCarrot reward = View<AvoCarrot>("rewardView");
		reward.rewardImage = Add<iGUIImage>(reward.panel, "rewardImage");
		reward.rewardDescription = Add<iGUITextarea>(reward.panel, "rewardText");
		On(Add<iGUIButton>(reward.panel, "redeem", "Redeem"), "Click", "AvoCarrot_RedeemButton_Click");
		On(Add<iGUIButton>(reward.panel, "close", "Close"), "Click", "AvoCarrot_CloseButton_Click");

		EmailForm form = View<EmailForm>("emailView");
		form.emailHint = Add<iGUILabel>(form.panel, "emailHint", "Your e-mail address");
		form.errorMessage = Add<iGUITextarea>(form.panel, "emailError");
		form.errorMessage.value = "Please enter a valid e-mail address.";
		form.email = Field<iGUITextfield>(form.panel, "email", "EmailForm_TextField_Focus");
		form.email.actions["Focus"] = new List<iGUIAction> { new HideEmailHint() };
		form.email.actions["ValueChange"] = new List<iGUIAction> { new ShowEmailHint() };
		On(Add<iGUIButton>(form.panel, "ok", "OK"), "Click", "EmailForm_Ok_Click");
		On(Add<iGUIButton>(form.panel, "cancel", "Cancel"), "Click", "EmailForm_Cancel_Click");

		View<ScreenFade>("fadeView");
	}

	static void BuildMusic()
	{
		MusicController music = new GameObject("Music").AddComponent<MusicController>();
		music.gameObject.AddComponent<AudioSource>();
		music.audioClips = new AudioClip[] { (AudioClip)Resources.Load("Music/Song1"), (AudioClip)Resources.Load("Music/Song2") };
		music.artistInfo = Add<iGUIContainer>(root, "songInfo");
		music.artistInfo.opacity = 0;
		music.songLabel = Add<iGUILabel>(music.artistInfo, "song");
		music.artistLabel = Add<iGUILabel>(music.artistInfo, "artist");
		music.albumLabel = Add<iGUILabel>(music.artistInfo, "album");
		On(Add<iGUIButton>(music.artistInfo, "songLink", "Song info"), "Click", "SongInfo_Click");
	}

	// A view: its script on a panel under the root; the panel starts hidden until the view is opened.
	static T View<T>(string name) where T : View, new()
	{
		iGUIPanel panel = Add<iGUIPanel>(root, name);
		panel.enabled = false;
		T view = panel.gameObject.AddComponent<T>();
		view.panel = panel;
		return view;
	}

	// An element under another, each on its own row of the screen so that no two share a point.
	static T Add<T>(iGUIElement parent, string name, string text = "") where T : iGUIElement, new()
	{
		GameObject go = new GameObject(name);
		go.parent = parent.gameObject;
		T element = go.AddComponent<T>();
		element.positionAndSize = new Rect(0, row++ * 24, 320, 24);
		element.label.text = text;
		return element;
	}

	static T Field<T>(iGUIElement parent, string name, string focusHandler) where T : iGUIElement, new()
	{
		T field = Add<T>(parent, name);
		On(field, "Focus", focusHandler);
		return field;
	}

	static iGUICheckboxGroup Group(iGUIElement parent, string name, int boxes)
	{
		iGUICheckboxGroup group = Add<iGUICheckboxGroup>(parent, name);
		group.values = new bool[boxes];
		return group;
	}

	static void On(iGUIElement element, string eventName, string handler)
	{
		element.callbacks[eventName] = new iGUIEventCallback { target = code, method = handler };
	}

	static GameObject Prop(string name)
	{
		GameObject prop = new GameObject(name);
		prop.parent = stage;
		return prop;
	}

	static GameObject CameraPosition(string name, float x, float y, float z)
	{
		GameObject position = new GameObject(name);
		position.parent = cameraPositions;
		position.transform.position = new Vector3(x, y, z);
		return position;
	}

	static Texture2D Blank(string name, int width, int height)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}
}

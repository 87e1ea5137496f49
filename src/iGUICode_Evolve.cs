/*
 * Receives iGUI event callbacks for the app's screens and forwards each one to the singleton that
 * owns that screen. Back handlers for the main, goals and profile screens do nothing while the
 * on-screen keyboard is visible. Workout playback and options handlers do nothing while AppMain
 * reports an overlay shown. Focus handlers open the touch keyboard, seeded with the field's
 * current value, using a layout suited to the field. Option checkboxes write their first value
 * straight into the user profile or the debug flag.
 */
using UnityEngine;
using iGUI;

/// <summary>
/// The public element fields are hidden from the Inspector, and nothing in this class assigns them.
/// </summary>
public class iGUICode_Evolve : Singleton<iGUICode_Evolve>
{
    [HideInInspector]
    public iGUIButton workoutBackButton;

    [HideInInspector]
    public iGUIImage modifyButton;

    [HideInInspector]
    public iGUIProgressBar progressBar;

    [HideInInspector]
    public iGUIFloatHorizontalSlider scrubBar;

    [HideInInspector]
    public iGUIPanel mainMenuView;

    [HideInInspector]
    public iGUIPanel dayView;

    [HideInInspector]
    public iGUIPanel exerciseView;

    [HideInInspector]
    public iGUIPanel workoutView;

    [HideInInspector]
    public iGUIButton AlertDialog_YesButton;

    [HideInInspector]
    public iGUIButton AlertDialog_NoButton;

	[HideInInspector]
	public iGUIRoot root;

	void Awake()
	{
	}
	
	/// <summary>
	/// Reads visibility at the moment of the call, so a back tap made while typing leaves the
	/// current screen in place.
	/// </summary>
	bool KeyboardVisible()
	{
		return TouchScreenKeyboard.visible;
	}

	//Delegates to singleton classes
	#region Game Delegates
	public void MainMenuButton_Click(iGUIElement caller) 
	{
	    MainMenu.instance.ButtonClicked(caller); 
	}
	public void DayViewButton_Click(iGUIElement caller) 
	{
	    DayView.instance.ButtonClicked(caller);
	}
	public void BackButton_Click(iGUIElement caller)  
	{ 
	    if(!KeyboardVisible())
	        AppMain.instance.BackPressed(); 
	}
	public void Goals_BackButton_Click(iGUIElement caller)
	{
	    if (!KeyboardVisible())
	        GoalView.instance.BackPressed();
	}
	public void Profile_BackButton_Click(iGUIElement caller)
	{
	    if (!KeyboardVisible())
	        ProfileView.instance.BackPressed();
	}
	/// <summary>
	/// Unlike the screen back handlers above, the workout and cardio ones ignore keyboard
	/// visibility.
	/// </summary>
	public void workoutBackButton_Click(iGUIElement caller)
	{
	    WorkoutView.instance.BackPressed();
	}
	public void cardioBackButton_Click(iGUIElement caller)
	{
	    CardioView.instance.BackPressed();
	}
	public void AlertDialog_YesButton_Click(iGUIElement caller) { AlertDialog.instance.YesButton_Click(); }
	public void AlertDialog_NoButton_Click(iGUIElement caller) { AlertDialog.instance.NoButton_Click(); }
	/// <summary>
	/// Only the slider's float value is forwarded; WorkoutView never receives the slider itself.
	/// </summary>
	public void scrubBar_ValueChange(iGUIFloatHorizontalSlider caller) { WorkoutView.instance.ScrubBarChanged(caller.value); }
	#endregion

	#region Input Controls
	/// <summary>
	/// Number fields go through ToString, so a value of 150 opens the number pad with "150" already
	/// typed.
	/// </summary>
	public void Goals_StartingWeight_Focus(iGUINumberField caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.NumberPad);
	}
	public void Goals_GoalWeight_Focus(iGUINumberField caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.NumberPad);
	}
	public void Goals_WorkoutsPerWeek_Focus(iGUINumberField caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.NumberPad);
	}
	
	public void Goals_Pushups_Focus(iGUINumberField caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.NumberPad);
	}
	
	/// <summary>
	/// The notes textarea also goes through ToString, but opens the full default keyboard.
	/// </summary>
	public void Goals_Notes_Focus(iGUITextarea caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.Default);
	}
	
	/// <summary>
	/// Text fields pass their string directly: names open the name/phone pad, and email fields open
	/// the email layout.
	/// </summary>
	public void Profile_FirstName_Focus(iGUITextfield caller)
	{
        TouchScreenKeyboard.Open(caller.value, TouchScreenKeyboardType.NamePhonePad);
    }
    public void Profile_LastName_Focus(iGUITextfield caller)
    {
        TouchScreenKeyboard.Open(caller.value, TouchScreenKeyboardType.NamePhonePad);
    }
    public void Profile_Email_Focus(iGUITextfield caller)
    {
        TouchScreenKeyboard.Open(caller.value, TouchScreenKeyboardType.EmailAddress);
    }

    public void Profile_Age_Focus(iGUINumberField caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.NumberPad);
	}
	
	public void Profile_Weight_Focus(iGUINumberField caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.NumberPad);
	}
	
	public void Profile_Height_Feet_Focus(iGUINumberField caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.NumberPad);
	}
	public void Profile_Height_Inches_Focus(iGUINumberField caller)
	{
	    TouchScreenKeyboard.Open(caller.value.ToString(), TouchScreenKeyboardType.NumberPad);
	}
	#endregion

	//Workout

	public void PlayButton_Click(iGUIButton caller)       
	{ 
	    if(!AppMain.instance.overlayShown)
	        WorkoutView.instance.SetPause(!WorkoutView.instance.paused); 
	}
	/// <summary>
	/// The press-down event steps a single frame, while the separate Click handler below
	/// fast-forwards; rewind is split the same way.
	/// </summary>
	public void FastForward_ClickDown(iGUIButton caller)  
	{
	    if (!AppMain.instance.overlayShown)
            WorkoutView.instance.FrameForward();
	}
	public void FastForward_Click(iGUIButton caller)      
	{ 
	    if(!AppMain.instance.overlayShown)
	        WorkoutView.instance.FastForward(); 
	}
	public void Rewind_Click(iGUIButton caller)           
	{
        if (!AppMain.instance.overlayShown)
	        WorkoutView.instance.Rewind();
	}
	public void Rewind_ClickDown(iGUIButton caller)       
	{ 
	    if(!AppMain.instance.overlayShown)
            WorkoutView.instance.FrameBackward();
	}
	/// <summary>
	/// The start and cardio buttons skip the overlay check that the other playback controls make.
	/// </summary>
	public void StartButton_Click(iGUIButton caller)      { AppMain.instance.AppBegin(); }
	public void CardioButton_Click(iGUIButton caller)     { CardioView.instance.TogglePause(); }

	//Options
	public void Options_Click(iGUIButton caller)
	{
	    // Once a workout is done, the options button does nothing even when no overlay is shown.
	    if (AppMain.instance.currentState == AppMain.AppState.Workout && WorkoutView.instance.done)
	        return;
	    if(!AppMain.instance.overlayShown)
	        AppMain.instance.OpenOptions();
	}
	public void OptionsBackButton_Click(iGUIButton caller)
	{
		AppMain.instance.BackPressed();
	}
	
	/// <summary>
	/// Only the first entry of the group is read, so each of these groups works as a single on/off
	/// switch.
	/// </summary>
	public void TrainerVoice_ValueChange(iGUICheckboxGroup caller)
	{
		Singleton<UserProfile>.instance.trainerVoice = caller.values[0];
	}

	public void Music_ValueChange(iGUICheckboxGroup caller)
	{
		Singleton<UserProfile>.instance.music = caller.values[0];
	}
	
	public void ExerciseTitles_ValueChange(iGUICheckboxGroup caller)
	{
		Singleton<UserProfile>.instance.exerciseTitles = caller.values[0];
	}
	

    /// <summary>
    /// Sets a static flag on AppMain, unlike the three options above, which set fields on the
    /// UserProfile singleton.
    /// </summary>
    public void DebugMode_ValueChange(iGUICheckboxGroup caller)
    {
        AppMain.showDebugInfo = caller.values[0];
    }

    public void WebLink_Click(iGUIButton caller)
	{
	    Application.OpenURL("http://www.fitness-trainer.example");
	}

    public void modifyButton_Click(iGUIImage caller)
    {
        WorkoutView.instance.ModifyPressed();
    }

	

    /// <summary>
    /// The button's name carries the exercise index, so a button named "2" modifies exercise 2; a
    /// name that is not an integer makes int.Parse throw FormatException.
    /// </summary>
    public void ModifyExercise_Click(iGUIButton caller)
    {
        WorkoutView.instance.ModifyExercise(int.Parse(caller.name));
    }
	

    public void SaveProfile_Click(iGUIButton caller)
    {
        ProfileView.instance.SaveChanges();
    }


	public void SaveGoals_Click(iGUIButton caller)
    {
        GoalView.instance.SaveChanges();
    }

    /// <summary>
    /// Changes the app state directly, without going through a view singleton.
    /// </summary>
    public void Disclaimer_Click(iGUIButton caller)
    {
        AppMain.instance.SetState(AppMain.AppState.Disclaimer);
    }
	
	public void SongInfo_Click(iGUIButton caller)
	{
		MusicController.instance.SongInfoClicked();
	}

    /// <summary>
    /// The redeem and close buttons, and the email form's buttons below, each forward to a single
    /// method on their own singleton.
    /// </summary>
    public void AvoCarrot_RedeemButton_Click(iGUIButton caller)
    {
        AvoCarrot.instance.RedeemButton_Click();
    }
    public void AvoCarrot_CloseButton_Click(iGUIButton caller)
    {
        AvoCarrot.instance.CloseButton_Click();
    }

    public void EmailForm_TextField_Focus(iGUITextfield caller)
    {
        TouchScreenKeyboard.Open(caller.value, TouchScreenKeyboardType.EmailAddress);
    }
    public void EmailForm_Ok_Click(iGUIButton caller)
    {
        EmailForm.instance.Ok_Click();
    }
    public void EmailForm_Cancel_Click(iGUIButton caller)
    {
        EmailForm.instance.Cancel_Click();
    }
}

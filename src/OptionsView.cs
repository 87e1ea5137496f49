/*
 * Shows the options panel, filling each two-box checkbox group from stored settings, and saves the
 * profile when the panel closes. Each group's first box holds the setting and its second box holds
 * the negation. The debug-mode row is shown only when allowDebugMode has been set.
 */
using UnityEngine;

public class OptionsView : View {
	public static	OptionsView				instance;
	public	iGUI.iGUICheckboxGroup			trainerVoice;
	public	iGUI.iGUICheckboxGroup			music;
	public	iGUI.iGUICheckboxGroup			exerciseTitles;
	public	iGUI.iGUICheckboxGroup			debugMode;
	public	iGUI.iGUIContainer				debugModeContainer;
	internal	bool allowDebugMode;

	// ------------------------------------------------------------------------------------------------
	void Awake() {
		instance = this;
	}

	// ------------------------------------------------------------------------------------------------
	public void OpenView() {
		panel.setEnabled(true);
		Analytics_Android.StartTimedEvent("options");
		
		trainerVoice.values[0] = Singleton<UserProfile>.instance.trainerVoice;
		// The second box is kept as the opposite of the first, so the pair reads as on and off.
		trainerVoice.values[1] = !trainerVoice.values[0];
		
		music.values[0] = Singleton<UserProfile>.instance.music;
		music.values[1] = !music.values[0];
		
		exerciseTitles.values[0] = Singleton<UserProfile>.instance.exerciseTitles; 
		exerciseTitles.values[1] = !exerciseTitles.values[0];

		debugMode.values[0] = AppMain.showDebugInfo; 
		debugMode.values[1] = !debugMode.values[0];

		debugModeContainer.enabled = allowDebugMode;
	}
	
	// ------------------------------------------------------------------------------------------------
	public void CloseView() {
		Analytics_Android.EndTimedEvent("options");
		Singleton<UserProfile>.instance.UpdateProfile();
		panel.setEnabled(false);
	}
	
	// ------------------------------------------------------------------------------------------------
	void Update() {
		// Escape is handled only while this view is the current one.
		if (!Object.ReferenceEquals(AppMain.instance.currentView, this))	return;

		if (Input.GetKeyDown(KeyCode.Escape)) {
			AppMain.instance.BackPressed();
		}
	}
}

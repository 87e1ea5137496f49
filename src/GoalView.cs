/*
 * Goal editing screen: OpenView copies the profile's weights, weekly workouts, pushups and notes
 * into the fields. BackPressed goes straight to the main menu when nothing differs, or asks
 * whether to save; SaveChanges writes the fields back, updates the profile and returns to the main
 * menu.
 */
using UnityEngine;
using iGUI;

public class GoalView : View {
	
	public static GoalView instance;
	
	public iGUINumberField startingWeight;
	public iGUINumberField goalWeight;
	public iGUINumberField workoutsPerWeek;
	public iGUINumberField pushups;
	public iGUITextarea notes;
	
	void Awake () {
		instance = this;
		// Notes start empty until OpenView copies them from the profile.
		notes.value = string.Empty;
	}
	
	public void OpenView() {
		
		Analytics_Android.StartTimedEvent("goals");
		
		panel.setEnabled(true);
		// Cleared here because the save prompt sets the panel passive until one of its callbacks
		// runs.
		panel.passive = false;
		
		startingWeight.value = UserProfile.instance.startingWeight;
		goalWeight.value = UserProfile.instance.goalWeight;
		workoutsPerWeek.value = UserProfile.instance.workoutsPerWeek;
		pushups.value = UserProfile.instance.pushupsAtOneTime;		
		notes.value = UserProfile.instance.notes;
	}
	
	public void CloseView() {
		
		Analytics_Android.EndTimedEvent("goals");
		
		panel.setEnabled(false);
	}
	
	public void BackPressed() {
		if (!HasChanged()) {
			AppMain.instance.SetState(AppMain.AppState.MainMenu);
		} else {
			panel.passive = true;
			AlertDialog.instance.Show("Goals updated", "Save changes?", delegate() {
					SaveChanges();
					panel.passive = false;
					AppMain.instance.SetState(AppMain.AppState.MainMenu);
				}, delegate() {
					panel.passive = false;
					AppMain.instance.SetState(AppMain.AppState.MainMenu);
				});
		}
	}
	
	bool HasChanged() {
		// Number fields are compared after truncation to int, matching how SaveChanges stores
		// them, so 70.6 against a stored 70 counts as unchanged.
		return UserProfile.instance.startingWeight != (int)startingWeight.value ||
			UserProfile.instance.goalWeight != (int)goalWeight.value ||
			UserProfile.instance.workoutsPerWeek != (int)workoutsPerWeek.value ||
			UserProfile.instance.pushupsAtOneTime != (int)pushups.value ||
			UserProfile.instance.notes != notes.value;
	}
	
	public void SaveChanges() {
		UserProfile.instance.startingWeight = (int)startingWeight.value;
		UserProfile.instance.goalWeight = (int)goalWeight.value;
		UserProfile.instance.workoutsPerWeek = (int)workoutsPerWeek.value;
		UserProfile.instance.pushupsAtOneTime = (int)pushups.value;
		UserProfile.instance.notes = notes.value;
		UserProfile.instance.UpdateProfile();
		
		AppMain.instance.SetState(AppMain.AppState.MainMenu);
	}
	
	// Update is called once per frame
	void Update () {
		if (AppMain.instance.currentView != this)
			return;
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			BackPressed();
		}
	}
}

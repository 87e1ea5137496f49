/*
 * Edits the user profile. OpenView copies every stored field into the form controls, and
 * BackPressed returns to the main menu, first asking whether to save if any control differs from
 * the stored profile. HasChanged compares the form with the profile field by field, and
 * SaveChanges writes the form back, persists it and also returns to the main menu. Gender and
 * fitness level are checkbox groups mapped to enum values by the first checked box, falling back
 * to Unknown when none is checked.
 */
using UnityEngine;

public class ProfileView : View {
	public static	ProfileView		instance;
	public	iGUI.iGUITextfield		firstName;
	public	iGUI.iGUITextfield		lastName;
	public	iGUI.iGUITextfield		email;
	public	iGUI.iGUICheckboxGroup	gender;
	public	iGUI.iGUINumberField	age;
	public	iGUI.iGUINumberField	weight;
	public	iGUI.iGUINumberField	height_feet;
	public	iGUI.iGUINumberField	height_inches;
	public	iGUI.iGUICheckboxGroup	fitnessLevel;
	public	iGUI.iGUICheckboxGroup	injuries;
	
	// ------------------------------------------------------------------------------------------------
	void Awake() {
		instance = this;
	}
	
	// ------------------------------------------------------------------------------------------------
	public void OpenView() {
		panel.setEnabled(true);
		// BackPressed sets passive while its dialog is open, so clearing it here means reopening
		// starts with an interactive panel.
		panel.passive = false;
		Analytics_Android.StartTimedEvent("profile");

		firstName.value = Singleton<UserProfile>.instance.firstName;
		lastName.value = Singleton<UserProfile>.instance.lastName;
		email.value = Singleton<UserProfile>.instance.email;
		// Each gender and fitness box is true only for its matching enum value, so an Unknown
		// value leaves every box unchecked.
		gender.values[0] = Singleton<UserProfile>.instance.gender == UserProfile.Gender.Male;
		gender.values[1] = Singleton<UserProfile>.instance.gender == UserProfile.Gender.Female;
		age.value = Singleton<UserProfile>.instance.age;
		weight.value = Singleton<UserProfile>.instance.weight;
		height_feet.value = Singleton<UserProfile>.instance.height_feet;
		height_inches.value = Singleton<UserProfile>.instance.height_inches;
		fitnessLevel.values[0] = Singleton<UserProfile>.instance.fitnessLevel == UserProfile.FitnessLevel.Beginner;
		fitnessLevel.values[1] = Singleton<UserProfile>.instance.fitnessLevel == UserProfile.FitnessLevel.Intermediate;
		fitnessLevel.values[2] = Singleton<UserProfile>.instance.fitnessLevel == UserProfile.FitnessLevel.Advanced;
		// Injury boxes are independent flags, not a single choice.
		injuries.values[0] = Singleton<UserProfile>.instance.injuredKnee;
		injuries.values[1] = Singleton<UserProfile>.instance.injuredShoulder;
		injuries.values[2] = Singleton<UserProfile>.instance.injuredBack;
	}
		
	// ------------------------------------------------------------------------------------------------
	public void CloseView() {
		Analytics_Android.EndTimedEvent("profile");
		panel.setEnabled(false);
	}
	
	// ------------------------------------------------------------------------------------------------
	public void BackPressed() {
		// With no edits the view returns straight to the main menu without a dialog.
		if (!HasChanged()) {
			AppMain.instance.SetState(AppMain.AppState.MainMenu);
		} else {
			// The panel is passive while the dialog is up and is made active again in both
			// callbacks before leaving. The yes callback saves before switching to the main menu;
			// the no callback drops the edits.
			panel.passive = true;
			AlertDialog.instance.Show("Profile updated", "Save changes?", 
				delegate() {
					panel.passive = false;
					SaveChanges();
					AppMain.instance.SetState(AppMain.AppState.MainMenu);
				},
				delegate() {
					panel.passive = false;
					AppMain.instance.SetState(AppMain.AppState.MainMenu);
				}
			);
		}
	}
	
	// ------------------------------------------------------------------------------------------------
	private bool HasChanged() {
		UserProfile.Gender genderSelection;
		// Boxes are read in order, so if both were checked Male wins; with neither checked the
		// choice is Unknown, which still equals a stored Unknown.
		if (gender.values[0]) genderSelection = UserProfile.Gender.Male;
		else if (gender.values[1]) genderSelection = UserProfile.Gender.Female;
		else genderSelection = UserProfile.Gender.Unknown;
		if (genderSelection != Singleton<UserProfile>.instance.gender)	return true;

		UserProfile.FitnessLevel fitnessLevelSelection;
		if (fitnessLevel.values[0]) fitnessLevelSelection = UserProfile.FitnessLevel.Beginner;
		else if (fitnessLevel.values[1]) fitnessLevelSelection = UserProfile.FitnessLevel.Intermediate;
		else if (fitnessLevel.values[2]) fitnessLevelSelection = UserProfile.FitnessLevel.Advanced;
		else fitnessLevelSelection = UserProfile.FitnessLevel.Unknown;
		// The enum fields are checked first with early returns.
		if (fitnessLevelSelection != Singleton<UserProfile>.instance.fitnessLevel) return true;

		// The remaining fields are combined in one comparison. Number fields are cast to int
		// first, so a field holding 70.6 truncates to 70 and counts as unchanged against a stored
		// 70.
		return (Singleton<UserProfile>.instance.firstName != firstName.value ||
		Singleton<UserProfile>.instance.lastName != lastName.value ||
		Singleton<UserProfile>.instance.email != email.value ||
		Singleton<UserProfile>.instance.age != (int)age.value ||
		Singleton<UserProfile>.instance.weight != (int)weight.value ||
		Singleton<UserProfile>.instance.height_feet != (int)height_feet.value ||
		Singleton<UserProfile>.instance.height_inches != (int)height_inches.value ||
		Singleton<UserProfile>.instance.injuredKnee != injuries.values[0] ||
		Singleton<UserProfile>.instance.injuredShoulder != injuries.values[1] ||
		Singleton<UserProfile>.instance.injuredBack != injuries.values[2]);
	}
	
	// ------------------------------------------------------------------------------------------------
	public void SaveChanges() {
		// Uses the same first-checked-box rule as HasChanged for the enum groups.
		Singleton<UserProfile>.instance.firstName = firstName.value;
		Singleton<UserProfile>.instance.lastName = lastName.value;
		Singleton<UserProfile>.instance.email = email.value;

		if (gender.values[0]) Singleton<UserProfile>.instance.gender = UserProfile.Gender.Male;
		else if (gender.values[1]) Singleton<UserProfile>.instance.gender = UserProfile.Gender.Female;
		else Singleton<UserProfile>.instance.gender = UserProfile.Gender.Unknown;
		
		// Number fields are truncated to int when stored, matching how HasChanged compares them.
		Singleton<UserProfile>.instance.age = (int)age.value;
		Singleton<UserProfile>.instance.weight = (int)weight.value;
		Singleton<UserProfile>.instance.height_feet = (int)height_feet.value;
		Singleton<UserProfile>.instance.height_inches = (int)height_inches.value;

		if (fitnessLevel.values[0]) Singleton<UserProfile>.instance.fitnessLevel = UserProfile.FitnessLevel.Beginner;
		else if (fitnessLevel.values[1]) Singleton<UserProfile>.instance.fitnessLevel = UserProfile.FitnessLevel.Intermediate;
		else if (fitnessLevel.values[2]) Singleton<UserProfile>.instance.fitnessLevel = UserProfile.FitnessLevel.Advanced;
		else Singleton<UserProfile>.instance.fitnessLevel = UserProfile.FitnessLevel.Unknown;

		Singleton<UserProfile>.instance.injuredKnee = injuries.values[0];
		Singleton<UserProfile>.instance.injuredShoulder = injuries.values[1];
		Singleton<UserProfile>.instance.injuredBack = injuries.values[2];
		
		// The profile is persisted before the state switches to the main menu, so callers of
		// SaveChanges do not need to change the state themselves.
		Singleton<UserProfile>.instance.UpdateProfile();
		AppMain.instance.SetState(AppMain.AppState.MainMenu);
	}

	// ------------------------------------------------------------------------------------------------
	void Update() {
		if (!Object.ReferenceEquals(AppMain.instance.currentView, this))	return;

		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape goes through this view's own BackPressed, so unsaved edits bring up the save
			// prompt.
			BackPressed();
		}
	}
}

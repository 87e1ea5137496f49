/*
 * Email entry dialog: Show fills the field from the profile and pauses a running workout, and Hide
 * closes it and unpauses. Ok_Click saves a valid address to the profile and redeems through
 * AvoCarrot before hiding, or shows the error text for an invalid one.
 */
using UnityEngine;
using System.Collections;
using iGUI;

public class EmailForm : View {
	
	public static EmailForm instance;
	
	public iGUILabel emailHint;	
	public iGUITextarea errorMessage;
	public iGUITextfield email;
	
	void Awake() {
		instance = this;
	}
	
	public void Show() {
		if (AppMain.instance.currentState == AppMain.AppState.Workout) {
			Debug.Log("pausing");
			WorkoutView.instance.SetPause(true);
		}
		
		panel.setEnabled(true);
		
		email.value = UserProfile.instance.email;
		// The hint is shown only while the field is empty; HideEmailHint turns it off.
		emailHint.setEnabled(email.value.Length == 0);
		
		errorMessage.setEnabled(false);
	}
	
	public void Hide() {
		if (AppMain.instance.currentState == AppMain.AppState.Workout) {
			Debug.Log("unpausing");
			WorkoutView.instance.SetPause(false);
		}
		
		panel.setEnabled(false);
	}
	
	public void Ok_Click() {
		if (!UserProfile.instance.ValidEmail(email.value)) {
			errorMessage.setEnabled(true);
		} else {
			errorMessage.setEnabled(false);
			UserProfile.instance.email = email.value;
			UserProfile.instance.UpdateProfile();
			
			// redeem carrot
			AvoCarrot.instance.Redeem();
			
			// close
			Hide();
		}
	}
	
	public void Cancel_Click() {
		Hide();
	}
	
	/// <summary>
	/// Escape and Return run their handlers from a coroutine, one frame after the key press.
	/// </summary>
	IEnumerator WaitClick() {
		yield return null;
		Cancel_Click();
	}
	
	IEnumerator WaitEnter() {
		yield return null;
		Ok_Click();
	}

	void Update() {
		if (panel.enabled) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				StartCoroutine(WaitClick());
			}
			if (Input.GetKeyDown(KeyCode.Return)) {
				StartCoroutine(WaitEnter());
			}
		}
	}
}

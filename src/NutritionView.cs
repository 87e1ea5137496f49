/*
 * Shows and hides a list-box panel, wrapping its time on screen in a timed analytics event that
 * OpenView starts and CloseView ends.
 */
using UnityEngine;

public class NutritionView : View {
	public	iGUI.iGUIListBox		listBox;
	
	public	static	NutritionView	instance;

	// ------------------------------------------------------------------------------------------------
	void Awake() {
		instance = this;
	}
	
	// ------------------------------------------------------------------------------------------------
	public void OpenView() {
		panel.setEnabled(true);
		Analytics_Android.StartTimedEvent("nutrition");
	}
	
	// ------------------------------------------------------------------------------------------------
	public void CloseView() {
		Analytics_Android.EndTimedEvent("nutrition");
		panel.setEnabled(false);
	}

	// ------------------------------------------------------------------------------------------------
	void Update() {
		// Every view's Update runs each frame, so this check keeps Escape from being handled by
		// views that are not on screen.
		if (!Object.ReferenceEquals(AppMain.instance.currentView, this))	return;

		if (Input.GetKeyDown(KeyCode.Escape)) {
			AppMain.instance.BackPressed();
		}
	}
}

/*
 * Workout day list screen: opening and closing toggle its panel and a timed analytics event, a
 * button click passes the button's name to AppMain.SetDay, and Escape defers to
 * AppMain.BackPressed while this view is current.
 */
using UnityEngine;
using iGUI;

public class DayView : View {
	
	public static DayView instance;
	
	void Awake() {
		instance = this;
	}
	
	public void OpenView() {
		Analytics_Android.StartTimedEvent("workouts");
		
		panel.setEnabled(true);
	}
	
	public void CloseView() {
		Analytics_Android.EndTimedEvent("workouts");
		panel.setEnabled(false);
	}
	
	public void ButtonClicked(iGUIElement button) {
		Debug.Log("Set day: " + button.name);
		AppMain.instance.SetDay(button.name);
	}
	
	public override void OnOrientationChanged() {
	}
	
	// Update is called once per frame
	void Update () {
		if (AppMain.instance.currentView != this)
			return;
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			AppMain.instance.BackPressed();
		}
	}
}

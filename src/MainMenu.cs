/*
 * Main menu screen: opening and closing toggle the panel, refresh the list box layout and time an
 * analytics event. ButtonClicked routes by button name, 1 to days, 2 to profile, 3 to goals and 4
 * to nutrition, and skips profile and goals while UserProfile is busy; other names do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using iGUI;

public class MainMenu : View {

	public static MainMenu instance;
	
	public iGUIListBox listBox;
	
	static Dictionary<string,int> bs;
		
	void Awake() {
		instance = this;
	}
	
	public void OpenView() {
		
		Analytics_Android.StartTimedEvent("main menu");
		
		panel.setEnabled(true);
		listBox.refreshRect();
	}
	
	public void CloseView() {
		
		Analytics_Android.EndTimedEvent("main menu");
		
		panel.setEnabled(false);
	}
	
	public void ButtonClicked(iGUIElement button) {
		switch (button.name) {
		case "1":
			AppMain.instance.SetState(AppMain.AppState.Days);
			break;
		case "2":
			// avoid going into profile view if loading
			if (!UserProfile.instance.isBusy)
				AppMain.instance.SetState(AppMain.AppState.Profile);
			break;
		case "3":
			// avoid going into goals view if loading
			if (!UserProfile.instance.isBusy)
				AppMain.instance.SetState(AppMain.AppState.Goals);
			break;
		case "4":
			AppMain.instance.SetState(AppMain.AppState.Nutrition);
			break;
		}
	}
	
	public override void OnOrientationChanged() {
	}
}

/*
 * Shows the Disclaimer text resource in a scrolling text area, timed as an analytics event, with
 * Escape handed to AppMain.BackPressed.
 */
using UnityEngine;
using iGUI;

public class DisclaimerView : View {
	
	public iGUIListBox listBox;
	public iGUITextarea textArea;
	
	public static DisclaimerView instance;
	
	void Awake() {
		instance = this;
	}
	
	public void OpenView() {
		Analytics_Android.StartTimedEvent("disclaimer");
		
		panel.setEnabled(true);
		
		TextAsset text = Resources.Load("Disclaimer") as TextAsset;
		textArea.setValue(text.text);
		
		// The text area is resized to the height its style needs for the full text at its current
		// width, and the list box rect is refreshed so it can scroll over that height.
		GUIContent guiContent = new GUIContent(text.text);
		float width = textArea.rect.width;
		float height = textArea.style.CalcHeight(guiContent, width);
		
		textArea.setHeight(height);
		listBox.refreshRect();
	}
	
	public void CloseView() {
		Analytics_Android.EndTimedEvent("disclaimer");
		panel.setEnabled(false);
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

/*
 * Debug status panel: Show displays the given text only when AppMain.showDebugInfo is set, while
 * Hide always disables the panel.
 */
using UnityEngine;
using iGUI;

public class LoadingPanel : View {
	
	public static LoadingPanel instance;
	
	public iGUILabel label;
	
	void Awake() {
		Debug.Log("Setting instance");
		instance = this;
	}
	
	public void Show(string labelText) {
		if (AppMain.showDebugInfo) {
			panel.setEnabled(true);
				
			label.label.text = labelText;
		}
	}
	
	public void Hide() {
		panel.setEnabled(false);
	}
}

/*
 * Loading screen: Show switches AppMain to the Loading state, and while this view is current
 * Update calls AppMain.AppBegin on each frame where AppMain reports loading finished.
 */
using UnityEngine;

public class LoadingDialog : View {
	
	public static LoadingDialog instance;
	
	void Awake() {
		instance = this;
	}
	
	public void Show() {
		AppMain.instance.SetState(AppMain.AppState.Loading);
	}
	
	public void OpenView() {
		panel.setEnabled(true);
	}
	
	public void CloseView() {
		panel.setEnabled(false);		
	}
		
	// Update is called once per frame
	void Update () {
		if (AppMain.instance == null || AppMain.instance.currentView != this)
			return;
		
		if (!AppMain.instance.isLoading) {
			AppMain.instance.AppBegin();
		}
	}
}

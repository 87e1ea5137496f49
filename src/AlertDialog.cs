using UnityEngine;
using System;
using iGUI;

/// <summary>
/// Yes/No question shown over the current view. Either answer hides the dialog, then runs its callback.
/// </summary>
public class AlertDialog : View {
	
	public static AlertDialog instance;
	
	public iGUILabel titleLabel;
	public iGUILabel messageLabel;
	
	Action yes;
	Action no;
	
	void Awake() {
		instance = this;
	}
	
	public void Show(string title, string message, Action yes, Action no) {
		this.yes = yes;
		this.no = no;
		
		titleLabel.label.text = title;
		messageLabel.label.text = message;
		
		panel.setEnabled(true);
	}
	
	public void Hide() {
		panel.setEnabled(false);
	}
	
	public void YesButton_Click() {
		Hide();
		yes();
	}
	
	public void NoButton_Click() {
		Hide();
		no();
	}
}

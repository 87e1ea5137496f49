/*
 * An iGUI action that hides the email form's hint label when triggered.
 */
using iGUI;

public class HideEmailHint : iGUIAction {
	
	public override void act(iGUIElement caller) {
		EmailForm.instance.emailHint.setEnabled(false);
	}
}

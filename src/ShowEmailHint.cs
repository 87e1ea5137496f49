/*
 * Action that shows the email hint only while the email field is empty.
 */
using UnityEngine;

internal class ShowEmailHint : iGUI.iGUIAction
{
    public override void act(iGUI.iGUIElement caller)
    {
        if (EmailForm.instance.email.value.Length == 0)
        {
			EmailForm.instance.emailHint.setEnabled(true);
		}
	}
}

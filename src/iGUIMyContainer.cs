/*
 * A custom iGUI container that draws its label in a box, using a style copied at creation, before
 * its child items are drawn; its other lifecycle hooks do nothing.
 */
using UnityEngine;
using iGUI;

public class iGUIMyContainer : iGUICustomContainer
{
    //Design Time Variables
    public GUIStyle  		style;

    public override void onCreate()
    {
        base.onCreate();
        style = iGUIElement.getCopyStyle("panel", "window");
    }

    protected override void beforeInitItems()
    {
    }

    protected override void afterInitItems()
    {
    }

    protected override void beforeDrawItems()
    {
        GUI.Box(rect, label, style);
    }

    protected override void afterDrawItems()
    {
    }
}

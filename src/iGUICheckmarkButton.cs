/*
 * A custom iGUI button that draws a toggle-styled checkmark near its right edge to show the public
 * `check` flag. customDraw runs on every GUI pass and keeps the first touch's state across passes
 * in pressed, clickPos and touchMoved. Click is suppressed once that touch drifts more than half
 * the button's height from where it began, and the flags clear when all touches lift. onCreate
 * copies both styles, and refreshStyle pins the height to the style's fixed height when one is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;
using iGUI;

public class iGUICheckmarkButton : iGUICustomElement 
{
    public iGUIEventCallback clickCallback;

    public GUIStyle  		style;
    public GUIStyle  		checkmarkStyle;
    public bool             check;

    public iGUIAction[] onClick = new iGUIAction[] { };

    public bool pressed;
    public bool touchMoved;
    public Vector2 clickPos;

    public override List<string> getEventNames()
    {
        base.getEventNames();
        eventNames.Add("Click");
        return eventNames;
    }

    public override void refreshStyle()
    {
        if (style != null && style.fixedHeight > 0)
        {
            positionAndSize.height = style.fixedHeight;
        }
    }

    public override void onCreate()
    {
        base.onCreate();
        setCustomStyle("button");
        setCheckmarkStyle("BigCheck");
    }

    public void setCustomStyle(string name) { style = iGUIElement.getCopyStyle(name); }
    public void setCheckmarkStyle(string name) { checkmarkStyle = iGUIElement.getCopyStyle(name); }

    protected override void afterInit()
    {
        initActions(onClick);
    }

    protected override void customDraw()
    {
        if (Input.touchCount > 0)
        {
            if (!pressed)
            {
                pressed = true;
                clickPos = Input.touches[0].position;
            }
            else if ((clickPos - Input.touches[0].position).magnitude > rect.height * 0.5f)
                touchMoved = true;
        }
        else if (pressed)
        {
            pressed = false;
            touchMoved = false;
        }

        if (GUI.Button(rect, label, style) && !touchMoved)
	    {
            triggerEvent("Click");
        }

        // The toggle's return value is not used, so a tap never flips `check`; the box's left edge
        // sits 58 pixels left of the button's right edge, and the box is centred vertically.
        GUI.Toggle(new Rect(rect.x + rect.width - 58, rect.y + (rect.height - checkmarkStyle.fixedHeight) * 0.5f, checkmarkStyle.fixedWidth, checkmarkStyle.fixedHeight), check, string.Empty, checkmarkStyle);
    }
}

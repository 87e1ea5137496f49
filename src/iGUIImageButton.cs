/*
 * A custom iGUI button that also draws an optional image just past its right edge, centred
 * vertically and shifted by imageOffset. customDraw keeps press state across GUI passes in
 * pressed, clickPos and touchMoved. A touch that drifts more than half the button's height from
 * its start blocks Click until all touches lift. Press and Release are listed as event names, but
 * only Click is triggered here, and only onClick is passed to initActions.
 */
using UnityEngine;
using System.Collections.Generic;
using iGUI;

public class iGUIImageButton : iGUICustomElement 
{
    public iGUIEventCallback clickCallback;
    public iGUIEventCallback pressCallback;
    public iGUIEventCallback releaseCallback;

    public GUIStyle  		style;
    public Texture image;

    public iGUIAction[] onClick = new iGUIAction[] { };
    public iGUIAction[] onPress = new iGUIAction[] { };
    public iGUIAction[] onRelease = new iGUIAction[] { };

    public bool pressed;
    public bool touchMoved;
    public Vector2 clickPos;

    public Vector2 imageOffset = Vector2.zero;

    public override List<string> getEventNames()
    {
        base.getEventNames();
        eventNames.Add("Click");
        eventNames.Add("Press");
        eventNames.Add("Release");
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
    }

    public void setCustomStyle(string name) { style = iGUIElement.getCopyStyle(name); }

    protected override void afterInit()
    {
        initActions(onClick);
    }

    protected override void customDraw()
    {
        // Mouse input is checked before touch. For either, a press counts only if it begins inside
        // `rect`; screen positions count up from the bottom, GUI rects down from the top. Only the
        // touch path can set `touchMoved`.
        if (Input.GetMouseButton(0))
        {
            // A mouse press stores clickPos in unflipped screen coordinates and never sets
            // touchMoved; pressed clears only once neither mouse nor touch is held.
            if (!pressed && rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
            {
                pressed = true;
                clickPos = Input.mousePosition;
            }
        }
        else if (Input.touchCount > 0)
        {
            if (!pressed)
            {
                // On a 1920-pixel-high screen, a touch at y=100 is tested against the rect as
                // y=1820.
                if (rect.Contains(new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y)))
                {
                    pressed = true;
                    clickPos = Input.touches[0].position;
                }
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

        //Draw Child Art
        if (image)
        {
            // The image is drawn at its native pixel size; with a rect height of 80 and an image
            // height of 40, its top lands at rect.y + 20 + imageOffset.y.
            GUI.DrawTexture(new Rect(rect.x + rect.width + imageOffset.x, rect.y + (rect.height - image.height) * 0.5f + imageOffset.y, image.width, image.height), image);
        }
    }
}

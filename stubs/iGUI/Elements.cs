// Stand-in for the iGUI plug-in's element types, with the values src/ reads and writes.
using UnityEngine;

namespace iGUI
{
	public class iGUIContainer : iGUIElement { }
	public class iGUIPanel : iGUIContainer { }
	public class iGUIListBox : iGUIContainer { }
	public class iGUILabel : iGUIElement { }
	public class iGUILoadingIndicator : iGUIElement { }

	// The root draws the element tree each frame; laid out again, it takes the screen's size.
	public class iGUIRoot : iGUIContainer
	{
		public override void refreshRect()
		{
			rect = new Rect(0, 0, Screen.width, Screen.height);
		}

		void OnGUI()
		{
			Draw();
		}
	}

	public class iGUIButton : iGUIElement
	{
		public GUIStyle style = new GUIStyle();
	}

	public class iGUIImage : iGUIElement
	{
		public Texture image;
	}

	public class iGUIProgressBar : iGUIElement
	{
		public float value;
		public float max;
	}

	public class iGUIFloatHorizontalSlider : iGUIElement
	{
		public float value;
		public float max;
	}

	public class iGUITextarea : iGUIElement
	{
		public string value = string.Empty;
		public GUIStyle style = new GUIStyle();

		public void setValue(string text) { value = text; }
		public void setHeight(float height) { positionAndSize.height = height; }
	}

	public class iGUITextfield : iGUIElement
	{
		public string value = string.Empty;
	}

	public class iGUINumberField : iGUIElement
	{
		public float value;
	}

	// Host hook: the scene sets how many boxes a group has.
	public class iGUICheckboxGroup : iGUIElement
	{
		public bool[] values = new bool[0];
	}
}

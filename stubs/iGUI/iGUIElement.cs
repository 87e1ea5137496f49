// Stand-in for the iGUI plug-in's element model: elements are components on GameObjects, drawn each frame
// from the iGUIRoot down while enabled (a disabled element hides its children); events call the scene's
// callback method by name with the element and run the element's iGUIAction list; fadeTo and moveTo tween.
using System.Collections.Generic;
using UnityEngine;

namespace iGUI
{
	// Host hook: the scene's script and the name of its method that an event calls with the element.
	public class iGUIEventCallback
	{
		public MonoBehaviour target;
		public string method;
	}

	public abstract class iGUIAction
	{
		public abstract void act(iGUIElement caller);
	}

	public class iGUIElement : MonoBehaviour
	{
		public Rect positionAndSize;
		public GUIContent label = new GUIContent();
		public bool enabled = true;
		public float opacity = 1;
		public bool passive;

		// Host hooks: what each event (Click, ClickDown, ValueChange, Focus, ...) calls and runs.
		public readonly Dictionary<string, iGUIEventCallback> callbacks = new Dictionary<string, iGUIEventCallback>();
		public readonly Dictionary<string, List<iGUIAction>> actions = new Dictionary<string, List<iGUIAction>>();

		public static GUIStyle getCopyStyle(string name) { return new GUIStyle { name = name }; }
		public static GUIStyle getCopyStyle(string name, string skinName) { return new GUIStyle { name = name }; }

		public Rect rect
		{
			get { return positionAndSize; }
			set { positionAndSize = value; }
		}

		public void setEnabled(bool value) { enabled = value; }
		public void setOpacity(float value) { opacity = value; }

		public virtual void refreshRect()
		{
		}

		public void fadeTo(float value) { fadeTo(value, 0.5f); }

		public void fadeTo(float value, float time)
		{
			iTween.Run(gameObject, time, 0, "linear", () =>
			{
				float from = opacity;
				return t => opacity = from + (value - from) * t;
			});
		}

		public void moveTo(Rect to, float time) { moveTo(to, time, iTweeniGUI.EaseType.easeOutSine); }

		public void moveTo(Rect to, float time, iTweeniGUI.EaseType easeType)
		{
			iTween.Run(gameObject, time, 0, easeType.ToString(), () =>
			{
				Rect from = rect;
				return t => rect = new Rect(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t,
					from.width + (to.width - from.width) * t, from.height + (to.height - from.height) * t);
			});
		}

		// Host hook: raises the event, as a tap or an edit does.
		public void raiseEvent(string eventName)
		{
			iGUIEventCallback callback;
			if (callbacks.TryGetValue(eventName, out callback)) Engine.Send(callback.target, callback.method, this);
			List<iGUIAction> list;
			if (actions.TryGetValue(eventName, out list))
				foreach (iGUIAction action in list) action.act(this);
		}

		// Host hooks: the element that holds this one, if any; and whether this one and all that holds it are
		// enabled and active.
		public iGUIElement holder
		{
			get { return gameObject.parent == null ? null : gameObject.parent.GetComponent<iGUIElement>(); }
		}

		public bool visible
		{
			get { return gameObject.active && enabled && (holder == null || holder.visible); }
		}

		internal virtual void Draw()
		{
			if (gameObject.active && enabled) DrawItems();
		}

		protected void DrawItems()
		{
			foreach (GameObject child in gameObject.Children)
			{
				iGUIElement element = child.GetComponent<iGUIElement>();
				if (element != null) element.Draw();
			}
		}
	}

	public class iGUICustomElement : iGUIElement
	{
		protected List<string> eventNames = new List<string>();
		bool initialised;

		public virtual List<string> getEventNames()
		{
			eventNames = new List<string>();
			return eventNames;
		}

		public virtual void refreshStyle() { }
		public virtual void onCreate() { }
		protected virtual void afterInit() { }
		protected virtual void customDraw() { }

		// src/'s custom elements pass their onClick list.
		protected void initActions(iGUIAction[] list)
		{
			actions["Click"] = new List<iGUIAction>(list);
		}

		protected void triggerEvent(string eventName) { raiseEvent(eventName); }

		internal override void Draw()
		{
			if (!gameObject.active || !enabled) return;
			if (!initialised)
			{
				initialised = true;
				onCreate();
				afterInit();
			}
			refreshStyle();
			customDraw();
			DrawItems();
		}
	}

	public class iGUICustomContainer : iGUIElement
	{
		bool initialised;

		public virtual void onCreate() { }
		protected virtual void beforeInitItems() { }
		protected virtual void afterInitItems() { }
		protected virtual void beforeDrawItems() { }
		protected virtual void afterDrawItems() { }

		internal override void Draw()
		{
			if (!gameObject.active || !enabled) return;
			if (!initialised)
			{
				initialised = true;
				onCreate();
				beforeInitItems();
				afterInitItems();
			}
			beforeDrawItems();
			DrawItems();
			afterDrawItems();
		}
	}
}

// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, Transform, GameObject,
// MonoBehaviour with coroutines): only what src/ calls, plus the hooks a host needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (go.active)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>
		/// Unlike Unity, which destroys an object at the end of the current frame, this stub
		/// destroys it at once. Its components are removed, and its children are destroyed along
		/// with it.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			if (o is GameObject go)
			{
				foreach (Component gc in go.components.ToArray()) Destroy(gc);
				foreach (GameObject child in go.children.ToArray()) Destroy(child);
				Engine.objects.Remove(go);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
	}

	/// <summary>
	/// Unity's Transform is a Component of its GameObject; this stub's Transform is a plain class
	/// that holds only a position.
	/// </summary>
	public class Transform
	{
		public Vector3 position;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly List<GameObject> children = new List<GameObject>();
		GameObject parentObject;

		public readonly Transform transform = new Transform();

		bool activeSelf;

		// In this engine version each object keeps its own flag: SetActiveRecursively carries it down.
		// Deactivating an object stops its coroutines.
		public bool active
		{
			get { return activeSelf; }
			set
			{
				activeSelf = value;
				if (!value)
					foreach (Component c in components)
						if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			}
		}

		public GameObject(string name)
		{
			this.name = name;
			active = true;
			Engine.objects.Add(this);
		}

		// Host hook: the object this one hangs under.
		public GameObject parent
		{
			get { return parentObject; }
			set
			{
				if (parentObject != null) parentObject.children.Remove(this);
				parentObject = value;
				if (value != null) value.children.Add(this);
			}
		}

		public IEnumerable<GameObject> Children { get { return children; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Awake is sent only once the scene has loaded, and it is sent even to an inactive
			// object. Unity waits until the object becomes active before calling Awake.
			if (Engine.loaded && c is MonoBehaviour) Engine.Send((MonoBehaviour)(object)c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (GameObject child in children) child.SetActiveRecursively(state);
		}

		// Calls the method on every script of this object and of its active descendants.
		public void BroadcastMessage(string methodName)
		{
			if (!active) return;
			SendMessage(methodName);
			foreach (GameObject child in children.ToArray()) child.BroadcastMessage(methodName);
		}

		public void SendMessage(string methodName, params object[] args)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Send((MonoBehaviour)c, methodName, args);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Send(this, methodName));
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}
	}

	public class HideInInspectorAttribute : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	// A running coroutine: resumed by the engine each frame once what it yielded allows.
	public class Coroutine
	{
		readonly IEnumerator routine;
		int frame;
		float time;
		internal bool done;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		internal bool Ready()
		{
			object wait = routine.Current;
			if (wait is WaitForSeconds) return Time.time >= time + ((WaitForSeconds)wait).seconds;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is WWW) return ((WWW)wait).isDone;
			return Time.frameCount > frame;
		}

		internal void Step()
		{
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogError(e);
			}
			frame = Time.frameCount;
			time = Time.time;
		}
	}
}

// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the script lifecycle, coroutines, Invoke and SendMessage. The frame loop that
// drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int counter;
		internal int id = ++counter;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unlike Unity, which also clones a component passed on its own, this stub casts to
		/// GameObject, so passing a component throws InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }

		/// <summary>
		/// Unity can destroy a single component, but here anything other than a GameObject throws
		/// InvalidCastException.
		/// </summary>
		public static void Destroy(Object obj) { Host.Destroy((GameObject)obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.ActiveObjects())
			{
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		internal Object CloneMembers()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++counter;
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;
		internal bool inScene;
		/// <summary>
		/// This is a plain field, so any string is accepted, unlike Unity, which throws when a tag
		/// that is not defined is set.
		/// </summary>
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool root)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (root) Host.AddRoot(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed) return false;
				Transform p = transform.parent;
				return (object)p == null ? inScene : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (Host.ActiveChanged != null && !Host.building) Host.ActiveChanged(this);
			Host.Changed(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !Host.building) Host.Enable(this);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				T t = c as T;
				if (t != null) return t;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
			{
				T t = c as T;
				if (t != null) list.Add(t);
			}
			return list.ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// Calls the named method on every script of this object; one that returns IEnumerator runs
		// as a coroutine under its method's name.
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) Host.Call(mb, methodName);
			}
		}

	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's
		/// Behaviour.enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.Method(GetType(), methodName, Type.EmptyTypes);
			if (m == null) throw new MissingMethodException(GetType().Name, methodName);
			return Run((IEnumerator)m.Invoke(this, null), methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Run(routine, null); }

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.coroutines)
			{
				if (c.owner == this && c.methodName == methodName) c.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Host.coroutines)
			{
				if (c.owner == this) c.done = true;
			}
		}

		readonly List<string[]> invokes = new List<string[]>();

		public void Invoke(string methodName, float time)
		{
			string[] pending = { methodName };
			invokes.Add(pending);
			Host.After(time, () => { if (invokes.Remove(pending) && !destroyed) Host.Call(this, methodName); });
		}

		public void CancelInvoke(string methodName) { invokes.RemoveAll(p => p[0] == methodName); }

		// The first step runs at once, as in Unity; the rest run in the frame loop.
		internal Coroutine Run(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = this, methodName = methodName, routine = routine };
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine " + methodName + " couldn't be started: " + name + " is inactive");
				return c;
			}
			Host.coroutines.Add(c);
			Host.Resume(c);
			return c;
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

// Stand-in for the host side of the Unity engine: levels built by registered builders, the frame
// loop (Start, trigger messages, Update, Invoke, coroutines) at 60 frames a second of game time,
// activation, cloning and destruction. The start program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Everything the engine and the plug-in stand-ins report: logs, sounds, banners, alerts, quit.
		public static Action<string> Print;
		public static Action<GameObject> ActiveChanged;
		public static bool quit;

		internal static bool building;
		internal static int frame;
		internal static int loadedLevel;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();
		static int pendingLevel = -1;
		static float fixedTime;

		public static void Report(string line)
		{
			if (Print != null) Print(line);
		}

		public static void RegisterLevel(string name, Action build)
		{
			levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		// Destroys everything, kept objects too, and starts game time at 0.
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) Destroy(go);
			coroutines.Clear();
			timers.Clear();
			touching.Clear();
			frame = 0;
			fixedTime = 0;
			quit = false;
			pendingLevel = -1;
			Input.Release();
		}

		public static void LoadLevel(string name) { Load(LevelIndex(name)); }

		internal static void RequestLoad(int index) { pendingLevel = index; }

		internal static int LevelIndex(string name) { return levels.FindIndex(l => l.Key == name); }

		static void Load(int index)
		{
			foreach (GameObject go in roots.ToArray())
			{
				if (!go.keep) Destroy(go);
			}
			List<GameObject> kept = new List<GameObject>(roots);
			building = true;
			try { levels[index].Value(); }
			finally { building = false; }
			loadedLevel = index;
			foreach (GameObject go in roots.ToArray())
			{
				if (!kept.Contains(go) && go.activeInHierarchy) Enable(go);
			}
		}

		public static void Pointer(float x, float y, bool held)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = held;
		}

		public static void PressKey(KeyCode key) { Input.key = key; }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames && !quit; i++) Step();
		}

		public static void Step()
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.started && Live(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			// Physics steps every fixedDeltaTime of game time, before Update.
			for (; fixedTime <= Time.time + 1e-4f; fixedTime += Time.fixedDeltaTime) Triggers();
			foreach (MonoBehaviour mb in Behaviours())
			{
				// Only Update is called each frame; unlike Unity, no FixedUpdate or LateUpdate
				// runs, and the fixed steps above only work out trigger messages.
				if (mb.started && Live(mb)) Call(mb, "Update");
			}
			foreach (KeyValuePair<float, Action> t in timers.ToArray())
			{
				if (Due(t.Key))
				{
					timers.Remove(t);
					t.Value();
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && Due(c.resumeAt)) Resume(c);
			}
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
			frame++;
			if (pendingLevel >= 0)
			{
				int index = pendingLevel;
				pendingLevel = -1;
				Load(index);
			}
		}

		static bool Due(float at) { return Time.time >= at - 1e-4f; }

		static bool Live(MonoBehaviour mb) { return mb.onEnableCalled && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
			{
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && Live(mb)) list.Add(mb);
				}
			}
			return list;
		}

		// Every object in the active hierarchy, in hierarchy order.
		public static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray()) Collect(go, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			if (!go.active) return;
			list.Add(go);
			foreach (Transform t in go.transform.children) Collect(t.gameObject, list);
		}

		internal static void After(float seconds, Action action)
		{
			timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
		}

		internal static void Resume(Coroutine c)
		{
			if (c.owner.destroyed || !c.routine.MoveNext())
			{
				c.done = true;
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds resumes on the next frame, so yielding
			// another coroutine does not wait for it to finish, as it would in Unity.
			c.resumeAt = Time.time + (wait != null ? wait.seconds : 1e-3f);
		}

		// Finds a method by name on the most derived type first, public or private.
		internal static MethodInfo Method(Type type, string name, Type[] parameters)
		{
			string key = type.FullName + "." + name + parameters.Length;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
			}
			methods[key] = m;
			return m;
		}

		internal static void Call(MonoBehaviour mb, string name, Collider other = null)
		{
			MethodInfo m = Method(mb.GetType(), name, other == null ? Type.EmptyTypes : new[] { typeof(Collider) });
			if (m == null) return;
			// An exception thrown by a script escapes here and ends the whole Step, while Unity
			// logs it and goes on with the other scripts.
			object result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, other == null ? null : new object[] { other }, null);
			if (result is IEnumerator) mb.Run((IEnumerator)result, name);
		}

		internal static void AddRoot(GameObject go)
		{
			roots.Add(go);
			go.inScene = true;
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
			go.inScene = false;
		}

		// Host side: takes an object out of the scene as a prefab that Instantiate copies.
		public static void MakePrefab(GameObject go) { RemoveRoot(go); }

		internal static void Changed(GameObject go, bool was)
		{
			if (building) return;
			bool now = go.activeInHierarchy;
			if (was && !now) Disable(go);
			else if (!was && now) Enable(go);
		}

		internal static void Enable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !go.activeInHierarchy) continue;
				if (!mb.awoken)
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
				if (mb.enabled && !mb.onEnableCalled && go.activeInHierarchy)
				{
					mb.onEnableCalled = true;
					Call(mb, "OnEnable");
				}
			}
			foreach (Transform t in go.transform.children.ToArray())
			{
				if (t.gameObject.activeInHierarchy) Enable(t.gameObject);
			}
		}

		internal static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				mb.StopAllCoroutines();
				if (mb.onEnableCalled)
				{
					mb.onEnableCalled = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) Disable(t.gameObject);
		}

		internal static void Destroy(GameObject go)
		{
			if (go.destroyed) return;
			// The object goes at once and gets OnDisable but never OnDestroy; Unity holds
			// destruction until after the current Update loop and then calls OnDestroy.
			Disable(go);
			Transform p = go.transform.parent;
			if ((object)p != null) p.children.Remove(go.transform);
			else RemoveRoot(go);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
		}

		// Copies a hierarchy with its components; references into the copied hierarchy point at
		// the copies.
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, null, map);
			foreach (Object o in map.Values)
			{
				if (o is MonoBehaviour) Remap(o, map);
			}
			copy.name = source.name + "(Clone)";
			AddRoot(copy);
			if (!building && copy.activeInHierarchy) Enable(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if ((object)parent != null)
			{
				t.Attach(parent);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component k = (Component)c.CloneMembers();
				k.gameObject = go;
				MonoBehaviour mb = k as MonoBehaviour;
				if (mb != null) mb.awoken = mb.started = mb.onEnableCalled = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			for (Type type = o.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(o);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(o, mapped);
					Array array = value as Array;
					if (array != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							Object e = copy.GetValue(i) as Object;
							if (e != null && map.TryGetValue(e, out mapped)) copy.SetValue(mapped, i);
						}
						f.SetValue(o, copy);
					}
				}
			}
		}

		// Trigger messages for overlapping colliders where one is a trigger, as a rigid body would
		// give them; an object does not touch its own parent or children.
		static void Triggers()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in ActiveObjects())
			{
				Collider c = go.GetComponent<Collider>();
				if (c != null && c.enabled) all.Add(c);
			}
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			foreach (Collider a in all)
			{
				if (!a.isTrigger) continue;
				foreach (Collider b in all)
				{
					// Unlike Unity, no Rigidbody is needed on either side: any trigger overlapping
					// any enabled collider counts here, as long as neither is the other's parent
					// or child.
					if (a == b || (b.isTrigger && b.id < a.id) || Related(a.transform, b.transform) || !a.Overlaps(b)) continue;
					now[Math.Min(a.id, b.id) * 100000000L + Math.Max(a.id, b.id)] = new[] { a, b };
				}
			}
			Dictionary<long, Collider[]> before = touching;
			touching = now;
			foreach (KeyValuePair<long, Collider[]> pair in before)
			{
				if (!now.ContainsKey(pair.Key)) Message(pair.Value, "OnTriggerExit");
			}
			foreach (KeyValuePair<long, Collider[]> pair in now)
			{
				Message(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			}
		}

		static bool Related(Transform a, Transform b)
		{
			for (Transform t = a; (object)t != null; t = t.parent) if (t == b) return true;
			for (Transform t = b; (object)t != null; t = t.parent) if (t == a) return true;
			return false;
		}

		static void Message(Collider[] pair, string name)
		{
			for (int i = 0; i < 2; i++)
			{
				if (!pair[i].Live || !pair[1 - i].Live) return;
				foreach (Component c in pair[i].gameObject.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && Live(mb)) Call(mb, name, pair[1 - i]);
				}
			}
		}
	}
}

// The stand-in engine's core (Unity is not available here): the scene's objects, life cycle messages, coroutines,
// Invoke, Destroy, Instantiate, scene loading and the frame loop that the host (the player, a test) steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the whole scene in static lists and drives it. Objects register here, and message
	/// methods are looked up by name through reflection and cached per type. Each Step advances
	/// time by one fixed frame. It then sends Start, Update, due Invoke calls, coroutine resumes
	/// and LateUpdate. After that it runs end-of-frame coroutines, carries out due destroys and
	/// loads any pending level, in that order. Destroy and LoadLevel only queue work that Step
	/// carries out at the end of a frame. Reset clears the lists and restores static fields to
	/// fresh copies of the values noted on its first call.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static Action<string> SceneBuilder;
		public static readonly List<string> Levels = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingLevel;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float at, rate; }

		// Clears everything, for a new run in the same process.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear(); coroutines.Clear(); endOfFrame.Clear(); toDestroy.Clear(); invokes.Clear(); Errors.Clear();
			pendingLevel = null;
			Time.Reset();
			Input.touchQueue.Clear();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			Resources.Clear();
			Levels.Clear();
			ResetStatics();
		}

		// A new run starts with the game's and the stand-ins' static fields as a new process has them: the values that the
		// static initializers gave are noted before the first run, and later runs get fresh objects of the same kind.
		static List<KeyValuePair<FieldInfo, object>> initialStatics;

		static void ResetStatics()
		{
			if (initialStatics == null)
			{
				initialStatics = new List<KeyValuePair<FieldInfo, object>>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.GetName().Name != "Game" && a != typeof(Engine).Assembly) continue;
					foreach (Type t in a.GetTypes())
					{
						if (t == typeof(Engine) || t.ContainsGenericParameters || t.IsEnum) continue;
						System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, Fresh(f.GetValue(null))));
					}
				}
				return;
			}
			foreach (KeyValuePair<FieldInfo, object> p in initialStatics)
			{
				object v = Fresh(p.Value);
				if (!p.Key.IsInitOnly) p.Key.SetValue(null, v);
				else if (p.Key.GetValue(null) is IList && !(p.Key.GetValue(null) is Array)) { IList l = (IList)p.Key.GetValue(null); l.Clear(); foreach (object e in (IList)v) l.Add(e); }
				else if (p.Key.GetValue(null) is IDictionary) { IDictionary d = (IDictionary)p.Key.GetValue(null); d.Clear(); foreach (DictionaryEntry e in (IDictionary)v) d.Add(e.Key, e.Value); }
			}
		}

		static object Fresh(object v)
		{
			if (v == null || v is string || v is Delegate || v.GetType().IsValueType || v is Object || v is Type) return v;
			if (v is Array) return ((Array)v).Clone();
			if (v is IList) { IList n = (IList)Activator.CreateInstance(v.GetType()); foreach (object e in (IList)v) n.Add(e); return n; }
			if (v is IDictionary) { IDictionary n = (IDictionary)Activator.CreateInstance(v.GetType()); foreach (DictionaryEntry e in (IDictionary)v) n.Add(e.Key, e.Value); return n; }
			if (v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(v.GetType(), true);
			return v;
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }
		internal static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }
		public static GameObject[] AllRoots() { return Roots().ToArray(); }

		public static Type FindType(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) break;
			}
			types[name] = t;
			return t;
		}

		// ---- messages ----
		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + "." + name + withArg;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length == (withArg ? 1 : 0)).FirstOrDefault()
					?? (withArg ? null : t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length == 1 && x.GetParameters()[0].IsOptional).FirstOrDefault());
			methods[key] = m;
			return m;
		}

		internal static object Invoke(object target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name, value != null) ?? FindMethod(target.GetType(), name, value == null);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value ?? Type.Missing };
			return m.Invoke(target, args);
		}

		// Calls a message on a component as Unity does: a missing method is no error, an exception is logged and the game goes on.
		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo m = FindMethod(c.GetType(), name, value != null) ?? (value == null ? null : FindMethod(c.GetType(), name, false));
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { value ?? Type.Missing };
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		public static void LogException(Exception e)
		{
			Errors.Add(e.ToString());
			Console.WriteLine("Exception: " + e);
		}

		// ---- components and life cycle ----
		internal static Component AddComponent(GameObject go, Type type, bool callbacks)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && go.GetComponent(req) == null) AddComponent(go, req, callbacks);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = go;
			go.components.Add(c);
			if (callbacks && go.activeInHierarchy) Activate(c);
			return c;
		}

		static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabledFlag && !b.onEnabled && !c.destroyed && c.gameObject.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable", null); }
		}

		static void Deactivate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !b.onEnabled) return;
			b.onEnabled = false;
			Call(b, "OnDisable", null);
		}

		internal static bool[] ActiveStates(GameObject go) { return go.transform.SelfAndDescendants().Select(t => t.gameObject.activeInHierarchy).ToArray(); }

		internal static void ActiveChanged(GameObject go, bool[] was)
		{
			Transform[] all = go.transform.SelfAndDescendants().ToArray();
			for (int i = 0; i < all.Length && i < was.Length; i++)
			{
				GameObject g = all[i].gameObject;
				bool now = g.activeInHierarchy;
				if (now && !was[i]) foreach (Component c in g.components.ToArray()) Activate(c);
				if (!now && was[i])
					foreach (Component c in g.components.ToArray())
					{
						Deactivate(c);
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null);
					}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.gameObject.activeInHierarchy) return;
			if (b.enabledFlag) Activate(b); else Deactivate(b);
		}

		// ---- destroy ----
		internal static void Destroy(Object o, float delay)
		{
			if (!ReferenceEquals(o, null)) toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				// Destroying a Transform is silently ignored here, whereas Unity logs an error
				// saying a Transform component can't be destroyed.
				if (c is Transform) return;
				Deactivate(c);
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken) Call(b, "OnDestroy", null);
				if (c is MonoBehaviour) { StopCoroutines((MonoBehaviour)c, null, null); CancelInvoke((MonoBehaviour)c, null); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			Transform[] all = go.transform.SelfAndDescendants().ToArray();
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.components.ToArray()) Deactivate(c);
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.awoken) Call(b, "OnDestroy", null);
					if (c is MonoBehaviour) { StopCoroutines((MonoBehaviour)c, null, null); CancelInvoke((MonoBehaviour)c, null); }
				}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Transform t in all)
			{
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		// ---- finding ----
		internal static IEnumerable<Object> FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> active = SceneObjects().Where(g => g.activeInHierarchy);
			if (type == typeof(GameObject) || type == typeof(Object)) return active.Cast<Object>();
			return active.SelectMany(g => g.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed)).Cast<Object>();
		}

		// ---- instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(src, null, map);
			clone.name = src.name + "(Clone)";
			clone.transform.localPosition = position ?? src.transform.position;
			clone.transform.localRotation = rotation ?? src.transform.rotation;
			clone.transform.localScale = src.transform.localScale;
			foreach (KeyValuePair<Object, Object> p in map.ToList())
				if (p.Key is Component) CopyFields((Component)p.Key, (Component)p.Value, map);
			bool[] was = new bool[clone.transform.SelfAndDescendants().Count()];
			ActiveChanged(clone, was);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			Register(go);
			go.activeFlag = src.activeFlag; go.tag = src.tag; go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			if (parent != null) { t.SetParentRaw(parent); }
			t.localPosition = src.transform.localPosition; t.localScale = src.transform.localScale; t.localRotation = src.transform.localRotation;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObjectRef = go;
				go.components.Add(n);
				if (c is Behaviour) ((Behaviour)n).enabledFlag = ((Behaviour)c).enabledFlag;
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		// Copies what Unity serializes: public fields and [SerializeField] ones, with references into the original remapped into the clone.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, Remap(f.GetValue(from), map));
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsNotSerialized
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						yield return f;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, methodName = name, root = routine };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			coroutines.Add(co);
			Run(co);
			return co;
		}

		static void Run(Coroutine co)
		{
			co.waitFor = null;
			co.waitUntil = 0;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); more = false; co.stack.Clear(); }
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
				if (cur is Coroutine && ((Coroutine)cur).done) continue;
				if (cur is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)cur).seconds;
				else if (cur is WaitForEndOfFrame) endOfFrame.Add(co);
				else co.waitFor = cur;
				co.lastFrame = Time.frameCount;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			if (co.lastFrame == Time.frameCount || endOfFrame.Contains(co)) return false;
			if (co.waitFor is Coroutine) return ((Coroutine)co.waitFor).done;
			if (co.waitFor is WWW) return ((WWW)co.waitFor).isDone;
			return Time.time >= co.waitUntil;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && (name == null || co.methodName == name) && (routine == null || co.root == routine))
				{
					co.done = true;
					co.stack.Clear();
					coroutines.Remove(co);
					endOfFrame.Remove(co);
				}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + delay, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		// ---- scenes ----
		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		static void DoLoadLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in Roots().ToArray()) if (!g.keep) DestroyNow(g);
			List<GameObject> kept = Roots().ToList();
			if (!Levels.Contains(name)) Levels.Add(name);
			// The index comes from the order in which names were first loaded in this run, not
			// from the build-settings index that Unity reports.
			Application.loadedLevel = Levels.IndexOf(name);
			Application.loadedLevelName = name;
			if (SceneBuilder != null) SceneBuilder(name);
			foreach (GameObject g in kept)
				foreach (Transform t in g.transform.SelfAndDescendants().ToArray())
					if (t.gameObject.activeInHierarchy)
						foreach (Component c in t.gameObject.components.ToArray())
							if (c is MonoBehaviour && ((Behaviour)c).enabledFlag) Call(c, "OnLevelWasLoaded", Application.loadedLevel);
		}

		// ---- the frame ----
		public static void Step()
		{
			// Every frame lasts exactly FrameTime, and neither FixedUpdate nor OnGUI is ever sent,
			// unlike Unity, which sends both.
			Time.Advance(FrameTime);
			Input.NextFrame();
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.awoken && Live(b)) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b)) Call(b, "Update", null);
			foreach (Animation a in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animation>()).ToList())
				a.Tick(Time.deltaTime);
			foreach (InvokeEntry i in invokes.ToArray())
				if (Time.time >= i.at && invokes.Contains(i))
				{
					if (i.rate >= 0) i.at += Math.Max(i.rate, FrameTime); else invokes.Remove(i);
					if (Live(i.owner)) Call(i.owner, i.method, null);
				}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && Ready(co)) { if (Live(co.owner)) Run(co); }
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b)) Call(b, "LateUpdate", null);
			foreach (Coroutine co in endOfFrame.ToArray())
			{
				endOfFrame.Remove(co);
				if (!co.done && Live(co.owner)) Run(co);
			}
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
				if (d.Value <= Time.time) { toDestroy.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null) DoLoadLevel();
		}

		// Ends the run as the Unity player quits: every object is disabled and destroyed, then PlayerPrefs are written.
		public static void Quit()
		{
			// Unity sends OnApplicationQuit before it quits; this stub sends none, only the
			// OnDisable and OnDestroy calls that DestroyNow makes.
			foreach (GameObject g in Roots().ToArray()) DestroyNow(g);
			PlayerPrefs.Save();
		}

		// Runs frames for that much game time.
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		static bool Live(MonoBehaviour b) { return b && b.enabledFlag && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): the frame loop, component life cycle, invokes, coroutines, Time and Input. Not the real engine; draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Stand-in only: the host side of the engine. Step runs one frame.</summary>
	public static class EngineHost
	{
		public static bool quitRequested;
		public static float frameStep = 0.05f;
		public static int frameCount;

		sealed class Pending { public Object obj; public double at; }
		sealed class Call { public MonoBehaviour mb; public string name; public MethodInfo m; public double at; public float rate; public bool gone; }

		internal static readonly object sync = new object();
		static readonly List<Component> comps = new List<Component>();
		static readonly List<Pending> destroys = new List<Pending>();
		static readonly List<Call> invokes = new List<Call>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly string[] standIns = { "UnityEngine", "NGUI", "UniSWF", "Pathfinding" };
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		[ThreadStatic] static int fillDepth;
		/// <summary>Component types the game adds itself with AddComponent: GetComponent answers null for them when missing, as in Unity.</summary>
		public static readonly HashSet<Type> addedByCode = new HashSet<Type>();
		/// <summary>Called with the path and the blank object when Resources.Load makes a placeholder, to give it what its prefab held.</summary>
		public static Action<string, GameObject> prefabMade;

		/// <summary>
		/// Unlike Unity, a frame here has no FixedUpdate, OnGUI, physics or rendering step; only
		/// Start, Update and LateUpdate run, with invokes, coroutines and queued destroys in
		/// between.
		/// </summary>
		public static void Step()
		{
			frameCount++;
			Time.Advance(frameStep);
			MonoBehaviour[] all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (!b.started && b.awoken && Live(b)) { b.started = true; Run(b, "Start"); }
			foreach (MonoBehaviour b in all)
				if (b.started && Live(b)) Run(b, "Update");
			RunInvokes();
			RunRoutines();
			foreach (MonoBehaviour b in all)
				if (b.started && Live(b)) Run(b, "LateUpdate");
			RunDestroys();
			Input.EndFrame();
		}

		public static void Reset()
		{
			lock (sync)
			{
				// Every object of the old scene then compares == null, as after Destroy.
				foreach (Component c in comps) { c.destroyed = true; c.go.destroyed = true; }
				comps.Clear();
				destroys.Clear();
				invokes.Clear();
				routines.Clear();
			}
			frameCount = 0;
			quitRequested = false;
			Time.Clear();
			Input.Clear();
			Resources.Clear();
			prefabMade = null;
			PlayerPrefs.Clear();
		}

		internal static Component[] Snapshot() { lock (sync) return comps.ToArray(); }
		static MonoBehaviour[] Behaviours()
		{
			List<MonoBehaviour> r = new List<MonoBehaviour>();
			foreach (Component c in Snapshot()) if (c is MonoBehaviour) r.Add((MonoBehaviour)c);
			return r.ToArray();
		}
		static bool Live(Behaviour b) { return !b.destroyed && b.enabledFlag && b.go.activeInHierarchy; }

		// --- reflection ---
		static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			lock (sync)
			{
				MethodInfo[] r;
				if (methods.TryGetValue(key, out r)) return r;
				List<MethodInfo> l = new List<MethodInfo>();
				if (typeof(MonoBehaviour).IsAssignableFrom(type))
					for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (MethodInfo m in t.GetMethods(Flags))
							if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
				return methods[key] = l.ToArray();
			}
		}
		static MethodInfo NoArgs(Type type, string name)
		{
			foreach (MethodInfo m in Methods(type, name)) if (m.GetParameters().Length == 0) return m;
			return null;
		}
		static void Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				object r = m.Invoke(target, args);
				IEnumerator e = r as IEnumerator;
				if (e != null && target is MonoBehaviour) StartRoutine((MonoBehaviour)target, e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			catch (Exception ex) { Debug.LogException(ex); }
		}
		static void Run(Component c, string name)
		{
			MethodInfo m = NoArgs(c.GetType(), name);
			if (m != null) Invoke(m, c, null);
		}

		// --- components and activation ---
		internal static bool IsStandIn(Type t) { return Array.IndexOf(standIns, t.Assembly.GetName().Name) >= 0; }
		internal static bool AutoAdds(Type t, bool placeholder)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(MonoBehaviour) && t != typeof(Transform)
				&& (placeholder || IsStandIn(t)) && !addedByCode.Contains(t);
		}
		internal static Component Add(GameObject g, Type t, bool fill)
		{
			if (g.destroyed || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return null;
			if (t == typeof(Transform)) return g.tr;
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (need != null && !need.IsAbstract && g.Find(need) == null) Add(g, need, fill);
			Component c;
			try { c = (Component)Activator.CreateInstance(t, true); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
			Attach(g, c);
			if (fill) Fill(c);
			if (g.activeInHierarchy) Activate(c);
			return c;
		}
		static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.comps.Add(c);
			lock (sync) comps.Add(c);
		}
		static void Fill(Component c)
		{
			if (fillDepth > 3) return;
			fillDepth++;
			try
			{
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Flags))
					{
						Type ft = f.FieldType;
						if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsNotSerialized) continue;
						// A prefab's serialized curve is never null: a blank one, as Unity gives it.
						if (ft == typeof(AnimationCurve) && f.GetValue(c) == null) f.SetValue(c, new AnimationCurve());
						if (!(ft == typeof(GameObject) || ft == typeof(Transform) || typeof(Component).IsAssignableFrom(ft) && IsStandIn(ft) && !ft.IsAbstract)) continue;
						if (f.GetValue(c) != null) continue;
						// A child the prefab already holds under the field's name is the one it links.
						Transform child = c.transform.children.Find(x => x.name == f.Name && !x.go.destroyed) ?? Placeholder(f.Name, c.transform);
						f.SetValue(c, ft == typeof(GameObject) ? child.go : ft == typeof(Transform) ? (object)child : child.go.Find(ft) ?? Add(child.go, ft, true));
					}
			}
			finally { fillDepth--; }
		}
		internal static Transform Placeholder(string name, Transform parent)
		{
			GameObject g = new GameObject(name, parent.go.inScene);
			g.placeholder = true;
			g.tr.SetParent(parent, false);
			return g.tr;
		}

		internal static void Refresh(GameObject g)
		{
			bool now = g.activeInHierarchy;
			if (now == g.wasActive) return;
			g.wasActive = now;
			foreach (Component c in g.comps.ToArray())
				if (!c.destroyed) { if (now) Activate(c); else Deactivate(c); }
			foreach (Transform t in g.tr.children.ToArray()) Refresh(t.go);
		}
		static void Activate(Component c)
		{
			if (!c.awoken) { c.awoken = true; Run(c, "Awake"); }
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledFlag && !b.onEnabled && !c.destroyed && c.go.activeInHierarchy) { b.onEnabled = true; Run(c, "OnEnable"); }
		}
		static void Deactivate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.onEnabled) { b.onEnabled = false; Run(c, "OnDisable"); }
			if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c, null, null);
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (b.destroyed || b.go == null || !b.go.activeInHierarchy) return;
			if (b.enabledFlag) Activate(b);
			else if (b.onEnabled) { b.onEnabled = false; Run(b, "OnDisable"); }
		}

		// --- destroy ---
		internal static void QueueDestroy(Object o, float delay)
		{
			lock (sync) destroys.Add(new Pending { obj = o, at = Time.t + delay });
		}
		static void RunDestroys()
		{
			List<Object> due = new List<Object>();
			lock (sync)
				destroys.RemoveAll(p => { if (p.at > Time.t) return false; due.Add(p.obj); return true; });
			foreach (Object o in due) DestroyNow(o);
		}
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'. Destroy the game object instead."); return; }
			GameObject g = o as GameObject;
			if (g != null) { DestroyObject(g); return; }
			Component c = o as Component;
			if (c != null) DestroyComponent(c);
			o.destroyed = true;
		}
		static void DestroyObject(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Component c in g.comps.ToArray()) if (!(c is Transform)) { Behaviour b = c as Behaviour; if (b != null && b.onEnabled) { b.onEnabled = false; Run(b, "OnDisable"); } }
			foreach (Transform t in g.tr.children.ToArray()) DestroyObject(t.go);
			foreach (Component c in g.comps.ToArray()) if (!(c is Transform)) DestroyComponent(c);
			if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
			g.tr.destroyed = true;
			g.destroyed = true;
			g.wasActive = false;
		}
		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			Behaviour b = c as Behaviour;
			if (b != null && b.onEnabled) { b.onEnabled = false; Run(b, "OnDisable"); }
			if (c.awoken) Run(c, "OnDestroy");
			c.destroyed = true;
			c.go.comps.Remove(c);
			lock (sync)
			{
				comps.Remove(c);
				invokes.RemoveAll(i => { if (i.mb != c) return false; i.gone = true; return true; });
				routines.RemoveAll(r => { if (r.owner != c) return false; r.done = true; return true; });
			}
		}

		// --- instantiate ---
		internal static Object Clone(Object src, Vector3? pos, Quaternion rot)
		{
			if (!src) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sg = src as GameObject ?? (src is Component ? ((Component)src).go : null);
			if (sg == null) { Object o = src.Copy(); o.name = src.name + "(Clone)"; return o; }
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root = CopyTree(sg, null, map, pairs);
			root.name = sg.name + "(Clone)";
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			root.tr.lp = pos ?? sg.tr.position;
			root.tr.localRotation = pos.HasValue ? rot : sg.tr.rotation;
			root.SetActive(sg.activeFlag);
			object r;
			return map.TryGetValue(src, out r) ? (Object)r : null;
		}
		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject d = new GameObject(s.name, true);
			d.activeFlag = parent != null && s.activeFlag;
			d.wasActive = false;
			d.layer = s.layer;
			d.tag = s.tag;
			d.placeholder = s.placeholder;
			map[s] = d;
			map[s.tr] = d.tr;
			d.tr.lp = s.tr.lp;
			d.tr.lr = s.tr.lr;
			d.tr.le = s.tr.le;
			d.tr.ls = s.tr.ls;
			if (parent != null) { d.tr.parentT = parent; parent.children.Add(d.tr); }
			foreach (Component sc in s.comps.ToArray())
			{
				if (sc is Transform || sc.destroyed) continue;
				Component dc;
				try { dc = (Component)Activator.CreateInstance(sc.GetType(), true); }
				catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); continue; }
				Attach(d, dc);
				if (sc is Behaviour) ((Behaviour)dc).enabledFlag = ((Behaviour)sc).enabledFlag;
				map[sc] = dc;
				pairs.Add(sc);
				pairs.Add(dc);
			}
			foreach (Transform t in s.tr.children.ToArray()) CopyTree(t.go, d.tr, map, pairs);
			return d;
		}
		static void CopyFields(Component s, Component d, Dictionary<object, object> map)
		{
			for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					object v = f.GetValue(s);
					// As Unity, which serialises no plain class (ArrayList, a game data object): the
					// copy keeps the one its own constructor made rather than share the original's.
					if (f.IsLiteral || v != null && !(v is Object || v is Array || v is string || v.GetType().IsValueType
						|| v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>) || v.GetType().Namespace == "UnityEngine")) continue;
					f.SetValue(d, Remap(v, map));
				}
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object r;
			if (v is Object) return map.TryGetValue(v, out r) ? r : v;
			Array a = v as Array;
			if (a != null)
			{
				Array n = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsPrimitive)
					for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			return v;
		}

		// --- messages ---
		internal static bool Send(GameObject g, string name, object arg)
		{
			if (!g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.comps.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in Methods(c.GetType(), name))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) { if (none == null) none = m; }
					else if (one == null && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
				}
				MethodInfo pick = one != null && (arg != null || none == null) ? one : none;
				if (pick == null) continue;
				any = true;
				Invoke(pick, c, pick == one ? new object[] { arg } : null);
			}
			return any;
		}
		internal static void Deliver(string name, object arg, SendMessageOptions o, bool any)
		{
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// --- invokes ---
		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
		{
			MethodInfo m = NoArgs(mb.GetType(), name);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
			lock (sync) invokes.Add(new Call { mb = mb, name = name, m = m, at = Time.t + delay, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			lock (sync) invokes.RemoveAll(i => { if (i.mb != mb || name != null && i.name != name) return false; i.gone = true; return true; });
		}
		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			lock (sync) return invokes.Exists(i => i.mb == mb && (name == null || i.name == name));
		}
		static void RunInvokes()
		{
			Call[] all;
			lock (sync) all = invokes.ToArray();
			foreach (Call c in all)
			{
				if (c.gone || c.at > Time.t) continue;
				// As in Unity, an invoke still fires while its object is inactive; a destroyed one drops it.
				bool stop = c.mb.destroyed;
				if (stop || c.rate < 0f) { c.gone = true; lock (sync) invokes.Remove(c); }
				else c.at += c.rate;
				if (!stop) Invoke(c.m, c.mb, null);
			}
		}

		// --- coroutines ---
		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e)
		{
			if (e == null) throw new NullReferenceException("routine is null");
			if (mb.destroyed || mb.go == null || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = e };
			lock (sync) routines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			co.frame = frameCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); more = false; }
			if (!more || co.done) { End(co); return; }
			object y = co.routine.Current;
			if (y is IEnumerator) y = StartRoutine(co.owner, (IEnumerator)y);
			co.wait = y is WaitForSeconds ? (object)(Time.t + ((WaitForSeconds)y).seconds) : y;
		}
		static void End(Coroutine co)
		{
			co.done = true;
			lock (sync) routines.Remove(co);
		}
		/// <summary>
		/// Any other yielded value, such as null, WaitForEndOfFrame or WaitForFixedUpdate, counts
		/// as ready, so the routine resumes in the next frame's coroutine pass. Unity resumes the
		/// latter two at the end of the same frame or after a physics step.
		/// </summary>
		static bool Ready(object w)
		{
			if (w is double) return Time.t >= (double)w;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}
		static void RunRoutines()
		{
			Coroutine[] all;
			lock (sync) all = routines.ToArray();
			foreach (Coroutine co in all)
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) End(co);
				else if (co.frame != frameCount && Ready(co.wait)) Advance(co);
			}
		}
		internal static void StopRoutines(MonoBehaviour mb, IEnumerator e, Coroutine one)
		{
			lock (sync)
				routines.RemoveAll(r =>
				{
					if (r.owner != mb || e != null && r.routine != e || one != null && r != one) return false;
					r.done = true;
					return true;
				});
		}
	}

	public static class Time
	{
		internal static double t, real;
		public static float time { get { return (float)t; } }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// This stub only stores the value and never steps anything at this interval, while Unity
		/// calls FixedUpdate on it.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Grows only by the unscaled frameStep on each Step, so unlike Unity's it does not follow
		/// the wall clock and stands still between Steps.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get { return EngineHost.frameCount; } }
		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			t += deltaTime;
			real += step;
		}
		internal static void Clear() { t = real = 0; deltaTime = 0f; timeScale = 1f; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mHeld = new bool[3], mDown = new bool[3], mUp = new bool[3];
		/// <summary>
		/// Settable here so the host can place the pointer; Unity's mousePosition is read-only and
		/// follows the real mouse.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return mHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mUp[button]; }
		/// <summary>Stand-in only: press or release a key; Down/Up last until the end of the next Step.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed == held.Contains(key)) return;
			if (pressed) { held.Add(key); down.Add(key); }
			else { held.Remove(key); up.Add(key); }
		}
		/// <summary>Stand-in only: press or release mouse button 0-2.</summary>
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed == mHeld[button]) return;
			mHeld[button] = pressed;
			if (pressed) mDown[button] = true; else mUp[button] = true;
		}
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			Array.Clear(mDown, 0, 3);
			Array.Clear(mUp, 0, 3);
		}
		internal static void Clear()
		{
			EndFrame();
			held.Clear();
			Array.Clear(mHeld, 0, 3);
			mousePosition = Vector3.zero;
		}
	}
}

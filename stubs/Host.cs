// Plain stand-in for the Unity player loop: scene objects, life cycle, messages, coroutines, invokes,
// destroy, Instantiate and level loading. Not part of Unity's API: the host program (example/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> OnLog = s => Console.WriteLine(s);
		public static Action<string> OnLabel;
		/// <summary>Told of every clip an AudioSource starts (nothing is heard).</summary>
		public static Action<AudioSource, AudioClip> OnSound;
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>(), KeysHeld = new HashSet<KeyCode>(), KeysUp = new HashSet<KeyCode>();
		public static Vector3 MousePosition;
		public static readonly List<Touch> Touches = new List<Touch>();
		public static string LoadedLevel = "";
		public static string PrefsPath = "playerprefs.txt";
		public static TouchScreenKeyboard Keyboard;
		/// <summary>The project's Script Execution Order: scripts of a type with a lower number get their event functions first (others 0).</summary>
		public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

		/// <summary>A fresh start: time, input and random seed reset, then the level is loaded.</summary>
		public static void Start(string level, int seed = 0)
		{
			Time.Reset();
			KeysDown.Clear(); KeysHeld.Clear(); KeysUp.Clear(); Touches.Clear(); Keyboard = null;
			Random.seed = seed;
			LoadLevelNow(level);
		}

		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invoker> invokes = new List<Invoker>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static string pendingLevel;
		static readonly List<Component> built = new List<Component>();
		static bool loading;
		internal static bool inFixed;

		class Invoker { public MonoBehaviour owner; public string name; public float due, rate; }
		class Timer { public Component owner; public object key; public float due; public Action act; }
		static List<Timer> timers = new List<Timer>();

		/// <summary>Runs act after delay seconds of game time, unless its owner is destroyed or the timer cancelled first.</summary>
		internal static void Schedule(Component owner, object key, float delay, Action act) { timers.Add(new Timer { owner = owner, key = key, due = Time.time + delay, act = act }); }
		internal static void CancelTimers(Component owner, object key) { timers.RemoveAll(t => t.owner == owner && (key == null || Equals(t.key, key))); }
		static void RunTimers()
		{
			foreach (var t in timers.ToArray())
			{
				if (t.owner.destroyed) { timers.Remove(t); continue; }
				if (Time.time < t.due - 1e-5f || !timers.Contains(t)) continue;
				timers.Remove(t);
				try { t.act(); } catch (Exception e) { LogException(e); }
			}
		}

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }

		/// <summary>Destroys the running scene and builds the one registered under that name, as Unity loads a level.</summary>
		public static void LoadLevelNow(string name)
		{
			foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); timers.Clear();
			Physics.Reset();
			LoadedLevel = name;
			loading = true;
			built.Clear();
			try { levels[name](); } finally { loading = false; }
			foreach (var c in built) Serialization.FillNulls(c);
			foreach (var go in objects) go.live = true;
			foreach (var go in objects.ToArray()) if (go.activeInHierarchy && !go.destroyed) Awaken(go, false);
		}

		/// <summary>Marks a hierarchy built by the host as a prefab: a template kept out of the running scene.</summary>
		public static GameObject Template(GameObject root)
		{
			foreach (var t in All(root.transform)) { t.gameObject.isTemplate = true; objects.Remove(t.gameObject); }
			return root;
		}

		static IEnumerable<Transform> All(Transform t)
		{
			yield return t;
			foreach (var c in t.children.ToArray()) foreach (var d in All(c)) yield return d;
		}

		internal static void Register(GameObject go) { objects.Add(go); go.live = !loading; }

		internal static Component AddComponent(GameObject go, Type type, bool fill)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			if (fill) { Serialization.FillNulls(c); if (loading) built.Add(c); }
			go.components.Add(c);
			if (go.live && !go.isTemplate && go.activeInHierarchy) AwakeComponent(c);
			return c;
		}

		static void Awaken(GameObject go, bool recurse)
		{
			go.live = true;
			foreach (var c in go.components.ToArray()) if (!c.awoken && !c.destroyed) AwakeComponent(c);
			else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
			if (recurse) foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.activeFlag) Awaken(ch.gameObject, true);
		}

		static void AwakeComponent(Component c)
		{
			c.awoken = true;
			if (c is MonoBehaviour m)
			{
				// The Script Execution Order only sorts this list, which sets the order of the
				// per-frame calls; Awake and OnEnable run as each object is awakened, whereas
				// Unity applies the order to them too.
				int i = behaviours.Count, order = Order(m);
				while (i > 0 && Order(behaviours[i - 1]) > order) i--;
				behaviours.Insert(i, m);
			}
			if (c is Collider col) Physics.colliders.Add(col);
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.destroyed) { Call(c, "OnEnable"); if (c is Animator a) a.OnLive(); }
		}

		static int Order(MonoBehaviour m) { return ExecutionOrder.TryGetValue(m.GetType(), out int o) ? o : 0; }

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (!go.live || go.isTemplate || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now && !was) Awaken(go, true);
			else if (was && !now) Deactivate(go);
		}

		static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
				if (c is MonoBehaviour m) StopCoroutines(m, null);
			}
			foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.activeFlag) Deactivate(ch.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || !b.go.live || b.go.isTemplate || !b.go.activeInHierarchy || !b.awoken) return;
			Call(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		// ---- the frame ----

		/// <summary>Plays one frame of dt seconds (unscaled), in Unity's order.</summary>
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.unscaledDelta = dt;
			Time.realtimeSinceStartup += dt;
			Time.time += dt * Time.timeScale;
			foreach (var b in Live()) EnsureStarted(b);
			Time.fixedAccum += dt * Time.timeScale;
			// No cap on catching up: a long dt runs as many fixed steps as fit, where Unity limits
			// a frame's fixed steps through Time.maximumDeltaTime.
			while (Time.fixedAccum >= Time.fixedDeltaTime - 1e-5f)
			{
				Time.fixedAccum -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				inFixed = true;
				try { foreach (var b in Live()) { EnsureStarted(b); Call(b, "FixedUpdate"); } Physics.Step(); }
				finally { inFixed = false; }
			}
			foreach (var b in Live()) { EnsureStarted(b); Call(b, "Update"); }
			RunInvokes();
			RunTimers();
			RunCoroutines(false);
			foreach (var b in Live()) Call(b, "LateUpdate");
			// OnGUI runs once a frame here, while Unity calls it several times a frame, once per
			// GUI event such as layout and repaint.
			foreach (var b in Live()) Call(b, "OnGUI");
			RunCoroutines(true);
			RunDestroys();
			KeysDown.Clear(); KeysUp.Clear();
			if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; LoadLevelNow(l); }
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>(behaviours.Count);
			foreach (var b in behaviours) if (!b.destroyed && b.enabled && b.go.activeInHierarchy) list.Add(b);
			return list;
		}

		static void EnsureStarted(MonoBehaviour b)
		{
			if (b.started || b.destroyed || !b.isActiveAndEnabled) return;
			b.started = true;
			var m = Method(b.GetType(), "Start", 0);
			if (m == null) return;
			object r = Invoke(b, m, null);
			if (r is IEnumerator e) StartCoroutine(b, e, null);
		}

		public static void Quit()
		{
			foreach (var b in behaviours.ToArray()) if (!b.destroyed) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// ---- calling scripts ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>The methods of that name a message reaches on a script type, most derived first.</summary>
		public static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethod && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition() && SameParams(x, m))) list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}
		static bool SameParams(MethodInfo a, MethodInfo b) { return a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType)); }
		static MethodInfo Method(Type type, string name, int args) { return Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == args); }

		static void Call(Component c, string name)
		{
			var m = Method(c.GetType(), name, 0);
			if (m != null && !c.destroyed) { object r = Invoke(c, m, null); if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null); }
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (Exception e) { LogException(e); }
			return null;
		}

		public static void LogException(Exception e)
		{
			var lines = (e.StackTrace ?? "").Split('\n').Take(4).Select(s => s.Trim());
			OnLog(e.GetType().Name + ": " + e.Message + " | " + string.Join(" | ", lines));
		}

		/// <summary>The parameter a value would widen to, as Mono's reflection binder does (int to float, not float to int).</summary>
		internal static bool Accepts(Type p, object value)
		{
			if (value == null) return !p.IsValueType;
			var v = value.GetType();
			if (p.IsAssignableFrom(v)) return true;
			if (!p.IsPrimitive || !v.IsPrimitive) return false;
			var order = new[] { typeof(byte), typeof(short), typeof(int), typeof(long), typeof(float), typeof(double) };
			int a = Array.IndexOf(order, v), b = Array.IndexOf(order, p);
			return a >= 0 && b > a;
		}

		static object Convert(Type p, object value) { return value == null || p.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, p); }

		internal static MethodInfo Receiver(Type type, string name, object value, bool hasValue)
		{
			var ms = Methods(type, name);
			if (hasValue) foreach (var m in ms) { var ps = m.GetParameters(); if (ps.Length == 1 && Accepts(ps[0].ParameterType, value)) return m; }
			return ms.FirstOrDefault(m => m.GetParameters().Length == 0);
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (go == null || !go.live || !go.activeInHierarchy) return;
			go.messageHook?.Invoke(name, value);
			bool received = go.messageHook != null;
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				var m = Receiver(c.GetType(), name, value, hasValue);
				if (m == null) continue;
				received = true;
				var ps = m.GetParameters();
				object r = Invoke(c, m, ps.Length == 1 ? new[] { Convert(ps[0].ParameterType, value) } : null);
				if (r is IEnumerator e) StartCoroutine(mb, e, null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			// The options argument is handed down, but each Send gets DontRequireReceiver, so
			// RequireReceiver never logs an error here, unlike Unity's BroadcastMessage when
			// nothing in the hierarchy receives the message.
			if (go == null || !go.activeInHierarchy) return;
			Send(go, name, value, hasValue, SendMessageOptions.DontRequireReceiver);
			foreach (var c in go.transform.children.ToArray()) Broadcast(c.gameObject, name, value, hasValue, options);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, routine = routine, methodName = name };
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object value, bool hasValue)
		{
			var m = Receiver(owner.GetType(), name, value, hasValue);
			if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return new Coroutine { done = true }; }
			var ps = m.GetParameters();
			return StartCoroutine(owner, Invoke(owner, m, ps.Length == 1 ? new[] { Convert(ps[0].ParameterType, value) } : null) as IEnumerator, name);
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more || co.done) { Finish(co); return; }
			object y = co.routine.Current;
			co.resumeTime = -1; co.waitFor = null; co.endOfFrame = false;
			// A yielded value other than WaitForSeconds, WaitForEndOfFrame or an unfinished
			// Coroutine, WaitForFixedUpdate among them, just resumes on the next frame; Unity
			// resumes WaitForFixedUpdate after the next fixed step.
			co.resumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) co.endOfFrame = true;
			else if (y is Coroutine c && !c.done) co.waitFor = c;
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			bool progress = true;
			for (int pass = 0; progress && pass < 10; pass++)
			{
				progress = false;
				foreach (var co in coroutines.ToArray())
				{
					if (co.done) continue;
					if (co.owner == null || co.owner.destroyed) { Finish(co); continue; }
					if (co.waitFor != null) { if (!co.waitFor.done) continue; co.waitFor = null; Advance(co); progress = true; continue; }
					if (pass > 0) continue;
					if (co.endOfFrame != endOfFrame) continue;
					if (co.resumeTime >= 0 ? Time.time < co.resumeTime - 1e-5f : co.resumeFrame > Time.frameCount) continue;
					Advance(co);
				}
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var co in coroutines.ToArray())
				if (co.owner == owner && (name == null || co.methodName == name)) Finish(co);
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
		{
			invokes.Add(new Invoker { owner = owner, name = name, due = Time.time + delay, rate = rate });
		}
		internal static bool IsInvoking(MonoBehaviour owner, string name) { return invokes.Any(i => i.owner == owner && (name == null || i.name == name)); }
		internal static void CancelInvoke(MonoBehaviour owner, string name) { invokes.RemoveAll(i => i.owner == owner && (name == null || i.name == name)); }

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.due - 1e-5f || !invokes.Contains(i)) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				// Only a method with no parameters is called, and a missing one is skipped without
				// a message (a repeating invoke stays queued), where Unity logs that the method
				// couldn't be called.
				var m = Method(i.owner.GetType(), i.name, 0);
				if (m != null) Invoke(i.owner, m, null);
			}
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void RunDestroys()
		{
			foreach (var d in destroys.ToArray())
			{
				if (Time.time < d.Value - 1e-5f) continue;
				destroys.Remove(d);
				if (d.Key is GameObject go) DestroyNow(go);
				else if (d.Key is Component c && !c.destroyed) DestroyComponent(c);
				else if (d.Key != null) d.Key.destroyed = true;
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			if (go.live && go.activeInHierarchy) Deactivate(go);
			foreach (var t in All(go.transform).ToArray())
				foreach (var c in t.gameObject.components.ToArray()) if (c.awoken && !(c is Transform)) Call(c, "OnDestroy");
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			foreach (var t in All(go.transform).ToArray())
			{
				t.gameObject.destroyed = true;
				foreach (var c in t.gameObject.components) Forget(c);
				objects.Remove(t.gameObject);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.awoken && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Call(c, "OnDisable");
			if (c.awoken) Call(c, "OnDestroy");
			c.go.components.Remove(c);
			Forget(c);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m) { behaviours.Remove(m); StopCoroutines(m, null); CancelInvoke(m, null); }
			CancelTimers(c, null);
			if (c is Collider col) Physics.colliders.Remove(col);
		}

		// ---- finding and cloning ----

		internal static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var go in objects.ToArray())
			{
				if (!go.live || go.destroyed || !go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) list.Add(go);
				else list.AddRange(go.GetComponents(type));
			}
			return list.ToArray();
		}

		internal static GameObject Find(string name)
		{
			foreach (var go in objects) if (go.live && !go.destroyed && go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		/// <summary>Any object of the running scene by name, active or not (the host's send command).</summary>
		public static GameObject FindAny(string name)
		{
			foreach (var go in objects) if (!go.destroyed && go.name == name) return go;
			return null;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy;
			try { copy = CloneTree(src, null, map); } finally { loading = wasLoading; }
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) Serialization.Copy(c, (Component)pair.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			if (!loading) foreach (var t in All(copy.transform).ToArray()) t.gameObject.live = true;
			if (!loading && copy.activeInHierarchy) Awaken(copy, true);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeFlag = src.activeFlag };
			map[src] = go; map[src.transform] = go.transform;
			var t = go.transform;
			t.parentT = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			foreach (var c in src.components) if (!(c is Transform) && !c.destroyed) map[c] = AddComponent(go, c.GetType(), false);
			foreach (var ch in src.transform.children) if (!ch.destroyed) CloneTree(ch.gameObject, t, map);
			return go;
		}
	}
}

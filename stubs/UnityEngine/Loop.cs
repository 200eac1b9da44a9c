// Stands in for the Unity engine: the frame loop, lifecycle messages, the physics step's trigger messages, coroutines, Invoke and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		internal float prog;
		public virtual bool isDone { get { return done; } }
		public virtual float progress { get { return done ? 1f : prog; } }
		/// <summary>
		/// Stored but never read here, unlike Unity, where false holds an async scene load at
		/// progress 0.9 and keeps isDone false until it is set back to true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Time
	{
		internal static float t, dt, ut, scale = 1f;
		internal static int frames;
		public static float time { get { return t; } }
		public static float deltaTime { get { return dt; } }
		public static float realtimeSinceStartup { get { return ut; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static int frameCount { get { return frames; } }
	}

	// The host side of the stand-in: the start and the tests drive the engine through it.
	public static class EngineHost
	{
		public static float FrameTime = 1f / 30f;
		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string DataPath = Path.Combine(AppContext.BaseDirectory, "data");
		public static event Action<string> SceneLoaded;

		class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
		class Pending { public Object obj; public float due; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Pending> destroys = new List<Pending>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static bool inFrame;
		internal static string loadedLevelName = "";

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			levels.Clear();
			prefabs.Clear();
			Collider.all.Clear();
			Time.t = Time.dt = Time.ut = 0f;
			Time.scale = 1f;
			Time.frames = 0;
			PlayerPrefs.Reload();
		}

		static void Frame()
		{
			inFrame = true;
			try
			{
				Time.frames++;
				Time.dt = FrameTime * Time.scale;
				// Real time advances by exactly FrameTime each frame, unlike Unity, where
				// realtimeSinceStartup follows the wall clock.
				Time.ut += FrameTime;
				Time.t += Time.dt;
				MonoBehaviour[] now = behaviours.ToArray();
				foreach (MonoBehaviour b in now)
				{
					if (b.destroyed || !b.awoken || b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
					b.started = true;
					Message(b, "Start");
				}
				// FixedUpdate runs exactly once per frame, before Update, unlike Unity, which runs
				// it zero or more times per frame on its own fixed timestep.
				foreach (MonoBehaviour b in now) if (Runs(b)) Message(b, "FixedUpdate");
				Physics.TriggerStay();
				foreach (MonoBehaviour b in now) if (Runs(b)) Message(b, "Update");
				RunInvokes();
				RunCoroutines(false);
				NavMeshAgent.StepAll(Time.dt);
				foreach (MonoBehaviour b in now) if (Runs(b)) Message(b, "LateUpdate");
				RunCoroutines(true);
				foreach (Pending p in destroys.ToArray())
					if (p.due <= Time.t) { destroys.Remove(p); DestroyNow(p.obj); }
			}
			finally { inFrame = false; }
			if (levels.Count > 0) LoadNow();
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy; }

		// ---- messages found by name, as the engine does ----
		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) l.Add(m);
			found = l.ToArray();
			methods[key] = found;
			return found;
		}

		internal static bool Has(Component c, string name) { return Methods(c.GetType(), name).Length > 0; }

		internal static object Call(Component c, string name, object value, bool rethrow)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo pick = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { pick = m; break; }
			}
			if (pick == null) foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) { pick = m; break; }
			if (pick == null) pick = ms[0];
			object[] args = pick.GetParameters().Length == 0 ? null : new object[] { value };
			if (args != null && value == null && pick.GetParameters()[0].ParameterType.IsValueType)
				args[0] = Activator.CreateInstance(pick.GetParameters()[0].ParameterType);
			try { return pick.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				if (rethrow) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				Debug.LogException(e.InnerException, c);
				return null;
			}
		}

		// a lifecycle message: Start may be a coroutine
		static void Message(MonoBehaviour b, string name)
		{
			if (Methods(b.GetType(), name).Length == 0) return;
			IEnumerator e = Call(b, name, null, false) as IEnumerator;
			if (e != null) StartCoroutine(b, e, null);
		}

		// ---- objects ----
		internal static void Register(GameObject g) { objects.Add(g); }

		internal static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed) yield return g;
		}

		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject g in Objects())
			{
				if (!includeInactive && !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
			}
			return l;
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			if (c.gameObject.activeInHierarchy) Activate(b);
		}

		static void Activate(MonoBehaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
			if (!b.destroyed && b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy) { b.enabledCalled = true; Message(b, "OnEnable"); }
		}

		static void Deactivate(MonoBehaviour b)
		{
			if (!b.enabledCalled) return;
			b.enabledCalled = false;
			Message(b, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed || b.go == null || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Activate(b);
			else Deactivate(b);
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			Collect(g.transform, l);
			foreach (MonoBehaviour b in l)
			{
				if (nowActive) { if (b.gameObject.activeInHierarchy) Activate(b); }
				else { Deactivate(b); StopCoroutines(b, c => true); }
			}
		}

		// the behaviours whose activity follows g's (stops at children switched off themselves)
		static void Collect(Transform t, List<MonoBehaviour> l)
		{
			foreach (Component c in t.go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) l.Add((MonoBehaviour)c);
			foreach (Transform ch in t.children.ToArray()) if (ch.go.activeSelfFlag) Collect(ch, l);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			// Outside a frame a zero-delay Destroy acts at once, unlike Unity, which always defers
			// destruction until after the current Update loop.
			if (t <= 0f && !inFrame) { DestroyNow(obj); return; }
			destroys.Add(new Pending { obj = obj, due = Time.t + Math.Max(0f, t) });
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject g = obj as GameObject;
			if (g != null)
			{
				List<MonoBehaviour> l = new List<MonoBehaviour>();
				foreach (Transform t in g.transform.AllUnder())
					foreach (Component c in t.go.components) if (c is MonoBehaviour && !c.destroyed) l.Add((MonoBehaviour)c);
				foreach (MonoBehaviour b in l) Deactivate(b);
				foreach (MonoBehaviour b in l) if (b.awoken && !b.destroyed) { b.destroyed = true; MessageToEnded(b, "OnDestroy"); }
				foreach (Transform t in g.transform.AllUnder())
				{
					t.go.destroyed = true;
					foreach (Component c in t.go.components) Ended(c);
					objects.Remove(t.go);
				}
				if (g.transform.parentT != null) { g.transform.parentT.children.Remove(g.transform); g.transform.parentT = null; }
				return;
			}
			Component cp = obj as Component;
			if (cp != null)
			{
				if (cp is Transform) { DestroyNow(cp.gameObject); return; }
				MonoBehaviour b = cp as MonoBehaviour;
				if (b != null)
				{
					Deactivate(b);
					if (b.awoken) { b.destroyed = true; MessageToEnded(b, "OnDestroy"); }
				}
				Ended(cp);
				cp.gameObject.components.Remove(cp);
				return;
			}
			obj.destroyed = true;
		}

		// OnDestroy runs although the behaviour is already marked as ended
		static void MessageToEnded(MonoBehaviour b, string name)
		{
			if (Methods(b.GetType(), name).Length > 0) Call(b, name, null, false);
		}

		static void Ended(Component c)
		{
			c.destroyed = true;
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Remove(b);
			StopCoroutines(b, x => true);
			invokes.RemoveAll(i => i.owner == b);
		}

		// ---- prefabs: assets the host supplies, out of the scene until instantiated ----
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

		// the host builds root switched off, so nothing of it wakes, as nothing of an asset does; Resources.Load finds it
		public static void AddPrefab(string path, GameObject root)
		{
			foreach (Transform t in root.transform.AllUnder())
			{
				objects.Remove(t.go);
				foreach (Component c in t.go.components) if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			}
			prefabs[path.Replace('\\', '/')] = root;
		}

		internal static GameObject Prefab(string path)
		{
			GameObject g;
			return prefabs.TryGetValue(path.Replace('\\', '/'), out g) ? g : null;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) return original.CloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			if (parent != null) copy.transform.SetParent(parent, false);
			if (place) { copy.transform.position = pos; copy.transform.rotation = rot; }
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (Transform t in copy.transform.AllUnder())
				foreach (Component c in t.go.components) if (c is MonoBehaviour) { behaviours.Add((MonoBehaviour)c); l.Add((MonoBehaviour)c); }
			foreach (MonoBehaviour b in l) if (b.gameObject.activeInHierarchy) Activate(b);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name, src.activeSelf, true);
			g.layer = src.layer;
			g.tag = src.tag;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = g.AddComponentRaw(c.GetType());
			foreach (Transform ch in src.transform.children)
			{
				GameObject cg = CopyTree(ch.gameObject, map);
				cg.transform.parentT = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "NGUI" || t.Assembly.GetName().Name == "Plugins";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					Type ft = f.FieldType;
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>) && !stub) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is AnimationState) return ((AnimationState)v).Copy();
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) l.Add(CopyValue(x, map));
				return l;
			}
			return v;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = name, routine = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e, c.owner);
					moved = false;
					c.stack.Clear();
				}
				if (!moved)
				{
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { c.stack.Push((IEnumerator)cur); continue; }
				if (cur is Coroutine && ((Coroutine)cur).done) { c.wait = null; c.waitFrame = -1; c.waitUntil = 0f; return; }
				c.wait = cur;
				c.waitFrame = Time.frames;
				WaitForSeconds w = cur as WaitForSeconds;
				if (w != null) c.waitUntil = Time.t + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.t >= c.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return Time.frames > c.waitFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.t + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(i => i.owner == (object)owner && i.method == method);
		}


		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.due > Time.t) continue;
				if (i.repeat < 0f) invokes.Remove(i);
				else i.due += Math.Max(i.repeat, 0.0001f);
				// the engine invokes only a method with no parameters
				MethodInfo m = Array.Find(Methods(i.owner.GetType(), i.method), x => x.GetParameters().Length == 0);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called."); continue; }
				try { m.Invoke(i.owner, null); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException, i.owner); }
			}
		}

		// ---- levels ----
		class Level { public string name; public bool additive; public AsyncOperation op; }
		static readonly List<Level> levels = new List<Level>();

		// a load asked for during a frame takes place at the frame's end
		internal static AsyncOperation LoadLevel(string name, bool additive)
		{
			Level l = new Level { name = name, additive = additive, op = new AsyncOperation() };
			levels.Add(l);
			// Outside a frame the load, additive or not, finishes before this returns, unlike
			// Unity, where even LoadScene completes only in the next frame.
			if (!inFrame) LoadNow();
			return l.op;
		}

		static void LoadNow()
		{
			while (levels.Count > 0)
			{
				Level l = levels[0];
				levels.RemoveAt(0);
				if (!l.additive)
				{
					foreach (GameObject g in objects.ToArray())
						if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
					loadedLevelName = l.name;
				}
				if (SceneLoaded != null) SceneLoaded(l.name);
				l.op.done = true;
			}
		}
	}
}

// Stand-in for the Unity engine (UnityEngine.dll): the player loop, messages, coroutines, Instantiate/Destroy, Time, Application, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this many seconds of game time, and Time.deltaTime is set to
		/// it, unlike Unity, where deltaTime follows the real duration of each frame.
		/// </summary>
		public static float step = 1f / 60f;
		public static Action<int> LevelLoader;
		public static bool quit;

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool sceneMode, inFrame;
		internal static int pendingLevel = -1;
		static double clock;

		public static IEnumerable<GameObject> Objects { get { return all.Where(g => g.Live).ToArray(); } }

		public static void BeginScene() { sceneMode = true; }

		public static void EndScene()
		{
			sceneMode = false;
			foreach (GameObject g in all.ToArray())
				if (g.Live && g.activeInHierarchy)
					foreach (Component c in g.comps.ToArray())
						if (!c.awoken && !c.destroyed) AwakeComponent(c);
		}

		public static void MarkPrefab(GameObject root)
		{
			foreach (GameObject g in root.Subtree())
			{
				g.prefab = true;
				foreach (Component c in g.comps)
					if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); pendingStart.Remove(mb); }
			}
		}

		public static void Frame()
		{
			inFrame = true;
			Time.deltaTime = step;
			Time.fixedDeltaTime = step;
			RunStarts();
			// FixedUpdate and the physics step run exactly once per frame here, whereas Unity runs
			// them zero or more times per frame to keep pace with fixedDeltaTime.
			CallAll(FixedUpdate);
			Physics.Step(step);
			CallAll(Update);
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				MonoBehaviour o = c.owner;
				if (o.destroyed || o.go.destroyed || !o.go.activeInHierarchy) c.done = true;
				else if (c.Ready) c.Run();
			}
			CallAll(LateUpdate);
			FlushDestroys();
			clock += step;
			Time.time = (float)clock;
			Time.frameCount++;
			inFrame = false;
			if (pendingLevel >= 0)
			{
				int n = pendingLevel;
				pendingLevel = -1;
				LoadLevel(n);
			}
		}

		public static void Reset()
		{
			DestroyAll();
			sceneMode = inFrame = false;
			pendingLevel = -1;
			clock = 0;
			Time.time = 0f;
			Time.frameCount = 0;
			Application.loadedLevel = 0;
			quit = false;
			Resources.cache.Clear();
		}

		internal static void LoadLevel(int n)
		{
			DestroyAll();
			Application.loadedLevel = n;
			if (LevelLoader != null) LevelLoader(n);
		}

		static void DestroyAll()
		{
			foreach (GameObject g in all.ToArray())
				if (g.transform.parentTr == null) DestroyNow(g);
			pendingDestroy.Clear();
			pendingStart.Clear();
			routines.Clear();
			Physics.overlaps.Clear();
			Compact();
		}

		// ---- messages ----
		internal const int Awake = 0, Start = 1, Update = 2, FixedUpdate = 3, LateUpdate = 4, OnEnable = 5, OnDisable = 6, OnDestroy = 7, OnTriggerEnter = 8;
		/// <summary>
		/// Only these nine messages are ever sent; others that Unity sends, such as OnTriggerExit,
		/// OnCollisionEnter or OnGUI, are never called here.
		/// </summary>
		static readonly string[] messageNames = { "Awake", "Start", "Update", "FixedUpdate", "LateUpdate", "OnEnable", "OnDisable", "OnDestroy", "OnTriggerEnter" };
		static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo[]> sendCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name)
		{
			if (sendCache.TryGetValue((t, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			return sendCache[(t, name)] = list.ToArray();
		}

		static Delegate[] Calls(MonoBehaviour mb)
		{
			if (mb.calls != null) return mb.calls;
			Type t = mb.GetType();
			if (!messageCache.TryGetValue(t, out MethodInfo[] ms))
			{
				ms = new MethodInfo[messageNames.Length];
				for (int i = 0; i < ms.Length; i++)
				{
					int argc = i == OnTriggerEnter ? 1 : 0;
					ms[i] = Methods(t, messageNames[i]).FirstOrDefault(m => m.GetParameters().Length == argc
						&& (argc == 0 || m.GetParameters()[0].ParameterType.IsAssignableFrom(typeof(Collider))));
				}
				messageCache[t] = ms;
			}
			Delegate[] calls = new Delegate[ms.Length];
			for (int i = 0; i < ms.Length; i++)
			{
				MethodInfo m = ms[i];
				if (m == null) continue;
				if (i == OnTriggerEnter) calls[i] = m.CreateDelegate(typeof(Action<Collider>), mb);
				else if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
				{
					Func<IEnumerator> f = (Func<IEnumerator>)m.CreateDelegate(typeof(Func<IEnumerator>), mb);
					calls[i] = (Action)(() => mb.StartCoroutine(f()));
				}
				else if (m.ReturnType == typeof(void)) calls[i] = m.CreateDelegate(typeof(Action), mb);
			}
			return mb.calls = calls;
		}

		internal static void Call(MonoBehaviour mb, int message)
		{
			Action a = Calls(mb)[message] as Action;
			if (a == null) return;
			try { a(); }
			catch (Exception e) { Report(e); }
		}

		internal static void CallTrigger(MonoBehaviour mb, Collider other)
		{
			Action<Collider> a = Calls(mb)[OnTriggerEnter] as Action<Collider>;
			if (a == null) return;
			try { a(other); }
			catch (Exception e) { Report(e); }
		}

		static void CallAll(int message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && !mb.destroyed && mb.enabled && !mb.go.prefab && mb.go.activeInHierarchy)
					Call(mb, message);
		}

		internal static bool Send(MonoBehaviour mb, string name, object value)
		{
			MethodInfo best = null;
			foreach (MethodInfo m in Methods(mb.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { best = m; break; }
				if (ps.Length == 0 && best == null) best = m;
			}
			if (best == null) return false;
			try
			{
				object r = best.Invoke(mb, best.GetParameters().Length == 1 ? new[] { value } : null);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			return true;
		}

		internal static void Report(Exception e)
		{
			// An exception thrown by a script is printed with its type, message and only the first
			// line of its stack trace, where Unity logs the whole trace.
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			string trace = e.StackTrace;
			if (!string.IsNullOrEmpty(trace)) Console.WriteLine("  " + trace.Split('\n')[0].Trim());
		}

		// ---- life cycle ----
		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			else if (c is Collider col) colliders.Add(col);
			else if (c is Rigidbody rb) bodies.Add(rb);
			else if (c is Camera cam) cameras.Add(cam);
		}

		internal static void AwakeComponent(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			c.EngineAwake();
			if (!(c is MonoBehaviour mb)) return;
			Call(mb, Awake);
			if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Call(mb, OnEnable);
			pendingStart.Add(mb);
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in pendingStart.ToArray())
				{
					if (mb.destroyed || mb.go.prefab) { pendingStart.Remove(mb); continue; }
					if (!mb.enabled || !mb.go.activeInHierarchy) continue;
					pendingStart.Remove(mb);
					mb.started = true;
					any = true;
					Call(mb, Start);
				}
			}
		}

		// Runs change (which may alter active flags or the parent) and sends what Unity sends
		// to every object of the hierarchy whose active state changed.
		internal static void ChangeActive(GameObject root, Action change)
		{
			List<GameObject> sub = root.Subtree();
			bool[] before = sub.Select(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				GameObject g = sub[i];
				bool now = g.activeInHierarchy;
				if (now == before[i] || !g.Live) continue;
				foreach (Component c in g.comps.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (now)
					{
						if (!c.awoken) { if (!sceneMode) AwakeComponent(c); }
						else if (mb != null && mb.enabled) Call(mb, OnEnable);
					}
					else if (mb != null && mb.awoken)
					{
						mb.StopAllCoroutines();
						if (mb.enabled) Call(mb, OnDisable);
					}
				}
			}
		}

		internal static void Destroy(Object o)
		{
			if (o != null && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
		}

		static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Compact();
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				Transform p = g.transform.parentTr;
				if (p != null) p.children.Remove(g.transform);
				foreach (GameObject s in g.Subtree())
				{
					foreach (Component c in s.comps.ToArray()) Kill(c);
					s.destroyed = true;
				}
			}
			else if (o is Transform) Console.WriteLine("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component c)
			{
				Kill(c);
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken && !mb.go.prefab)
			{
				mb.StopAllCoroutines();
				if (mb.enabled && mb.go.activeInHierarchy) Call(mb, OnDisable);
				Call(mb, OnDestroy);
			}
			c.destroyed = true;
		}

		static void Compact()
		{
			all.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(c => c.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			bodies.RemoveAll(c => c.destroyed);
			cameras.RemoveAll(c => c.destroyed);
			routines.RemoveAll(c => c.done);
			pendingStart.RemoveAll(c => c.destroyed);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is Material mat) return new Material(mat) { name = mat.name + "(Clone)" };
			GameObject src = original as GameObject ?? ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject dst = CloneTree(src, null, map);
			dst.name = src.name + "(Clone)";
			dst.transform.localPosition = position ?? src.transform.position;
			dst.transform.localRotation = position.HasValue ? rotation : src.transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
			if (!sceneMode)
				foreach (GameObject g in dst.Subtree())
					if (g.activeInHierarchy)
						foreach (Component c in g.comps.ToArray())
							if (!c.destroyed) AwakeComponent(c);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.selfActive = src.selfActive;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			if (parent != null)
			{
				g.transform.parentTr = parent.transform;
				parent.transform.children.Add(g.transform);
			}
			foreach (Component c in src.comps)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.go, g, map);
			return g;
		}

		// Copies what Unity would serialize: public fields of scripts, the state of engine components.
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && (!f.IsPublic || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Namespace == "UnityEngine";
			Type e = t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
				: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			return e != null && !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(e);
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Array a && a.Rank == 1)
			{
				Array b = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float until;
		int frame;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal bool Ready
		{
			get { return (waitFor == null || waitFor.done) && Time.frameCount >= frame && Time.time + 1e-5f >= until; }
		}

		internal void Run()
		{
			waitFor = null;
			until = 0f;
			while (stack.Count > 0 && !done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Engine.Report(ex); done = true; return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				frame = Time.frameCount + 1;
				if (y is WaitForSeconds w) until = Time.time + w.seconds;
				else if (y is Coroutine c && !c.done) waitFor = c;
				return;
			}
			done = true;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 60f;
		/// <summary>
		/// Setting fixedDeltaTime has no effect here, because Frame overwrites it with step every
		/// frame; in Unity it sets the physics interval.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = 1f / 60f;
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Unlike Unity, where persistentDataPath is a read-only platform folder, here it can be
		/// set, and it starts as the NAVAL_SAVE_DIR environment variable or else the working
		/// directory.
		/// </summary>
		public static string persistentDataPath { get; set; } =
			Environment.GetEnvironmentVariable("NAVAL_SAVE_DIR") ?? Environment.CurrentDirectory;

		public static void LoadLevel(int index)
		{
			if (Engine.inFrame) Engine.pendingLevel = index;
			else Engine.LoadLevel(index);
		}

		/// <summary>
		/// Only prints the URL, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit()
		{
			// Only raises the quit flag and prints a line, where a Unity player would close.
			Engine.quit = true;
			Console.WriteLine("Quit");
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Writes the message to standard output rather than to Unity's console and log file.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}
}

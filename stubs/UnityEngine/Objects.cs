// Stand-in for the Unity engine (UnityEngine.dll): objects, game objects, components, transforms, behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A tag that is not defined in the project is accepted here, and FindWithTag then returns
	/// null, unlike Unity, whose tag setter and FindWithTag throw for such a tag.
	/// </summary>
	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] readonly int id = ++lastId;
		[NonSerialized] string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// This compares references only, so a destroyed object is not Equals(null) here, unlike
		/// Unity, whose Equals applies the same destroyed-is-null rule as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Engine.all)
				if (g.Live && g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, prefab;
		readonly Transform tr;
		string tagName = "Untagged";
		/// <summary>
		/// This field takes any int, unlike Unity, which only accepts layers 0 to 31; Physics uses
		/// it to index a 32 by 32 table.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			Engine.all.Add(this);
		}

		internal bool Live { get { return !destroyed && !prefab; } }

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return tagName; } set { tagName = value; } }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parentTr)
					if (!t.go.selfActive) return false;
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (selfActive != value) Engine.ChangeActive(this, () => selfActive = value);
		}
		public void SetActiveRecursively(bool value)
		{
			Engine.ChangeActive(this, () => { foreach (GameObject g in Subtree()) g.selfActive = value; });
		}

		internal List<GameObject> Subtree()
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(list);
			return list;
		}
		void AddSubtree(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform c in tr.children) c.go.AddSubtree(list);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			Engine.Register(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (!prefab && !Engine.sceneMode && activeInHierarchy) Engine.AwakeComponent(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in comps)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (GameObject g in Subtree())
				if (g.activeInHierarchy)
				{
					T c = g.GetComponent<T>();
					if (c != null) return c;
				}
			return null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject g in Subtree())
				if (includeInactive || g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
			return list.ToArray();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Live || !activeInHierarchy) return;
			bool found = false;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
					found |= Engine.Send(mb, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string first = name.TrimStart('/'), rest = null;
			int slash = first.IndexOf('/');
			if (slash >= 0) { rest = first.Substring(slash + 1); first = first.Substring(0, slash); }
			foreach (GameObject g in Engine.all)
			{
				if (!g.Live || g.name != first || !g.activeInHierarchy) continue;
				if (rest == null) return g;
				if (g.tr.parentTr != null) continue;
				Transform t = g.tr.Find(rest);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in Engine.all)
				if (g.Live && g.tagName == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		// Engine components that act on their first activation (play on awake).
		internal virtual void EngineAwake() { }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb && awoken && go.activeInHierarchy && !go.prefab)
					Engine.Call(mb, value ? Engine.OnEnable : Engine.OnDisable);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
		[NonSerialized] internal Delegate[] calls;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (go == null || !go.activeInHierarchy || destroyed)
			{
				Console.WriteLine("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.routines.Add(c);
			c.Run();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines)
				if (c.owner == this) c.done = true;
		}
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTr;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
			set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
			set { localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent
		{
			get { return parentTr; }
			set
			{
				if (value == parentTr) return;
				for (Transform t = value; t != null; t = t.parentTr)
					if (t == this) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Engine.ChangeActive(go, () =>
				{
					if (parentTr != null) parentTr.children.Remove(this);
					parentTr = value;
					if (value != null) value.children.Add(this);
				});
				position = p;
				rotation = r;
				Vector3 ps = parentTr == null ? Vector3.one : parentTr.lossyScale;
				localScl = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTr == null ? q : parentTr.TransformPoint(q);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTr != null) p = parentTr.InverseTransformPoint(p);
			Vector3 q = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(Div(q.x, localScl.x), Div(q.y, localScl.y), Div(q.z, localScl.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion e = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRot = localRot * e;
			else rotation = e * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}

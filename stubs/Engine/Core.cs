// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, and the frame loop that Unity's player runs (Engine). Only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed_;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed_;
			bool bNull = ReferenceEquals(b, null) || b.destroyed_;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed_; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float delay)
		{
			if (ReferenceEquals(o, null)) return;
			Engine.QueueDestroy(o, delay);
		}
		public static void DestroyImmediate(Object o)
		{
			if (ReferenceEquals(o, null)) return;
			Engine.DestroyNow(o);
		}
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy_ = true;
		}

		/// <summary>
		/// Unlike Unity, whose one-argument Instantiate keeps the original's position and rotation,
		/// this stub puts the copy at the origin with no rotation.
		/// </summary>
		public static Object Instantiate(Object original) { return Instantiate(original, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original is GameObject go) return go.Clone(position, rotation);
			if (original is Component c) return c.gameObject.Clone(position, rotation).GetComponent(c.GetType());
			// Any other kind of Object comes back as the same instance, not a copy; Unity's
			// Instantiate clones it.
			return original;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			if (type == typeof(GameObject)) return Engine.Objects.Where(g => g.activeInHierarchy).ToArray();
			return Engine.Instances(type).Where(c => c.gameObject.activeInHierarchy).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components_ = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool dontDestroy_;
		/// <summary>A placeholder from the scene fill: GetComponent adds what is asked (a prefab holds what the code asks of it).</summary>
		internal bool placeholder_;
		string tag_ = "Untagged";
		public string tag
		{
			get { return tag_; }
			// Any tag string is taken here, so ResourcesManager's "Arrow" needs no setup; Unity
			// throws when the tag is not defined in the project's tag list.
			set { Engine.Retag(this, tag_, value); tag_ = value; }
		}
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components_[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf_) return false;
				return !destroyed_;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			bool wasActive = activeInHierarchy;
			activeSelf_ = value;
			if (wasActive != activeInHierarchy) Engine.ActivationChanged(this, !wasActive);
		}

		public bool CompareTag(string t) { return tag == t; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (type != typeof(Transform)) Engine.Created(c);
			return c;
		}
		Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject_ = this;
			// The name is copied once, when the component is added, so renaming the GameObject
			// later leaves the component's name behind; in Unity a component's name always is its
			// GameObject's name.
			c.name = name;
			components_.Add(c);
			Engine.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components_)
				if (!c.destroyed_ && type.IsInstanceOfType(c)) return c;
			if (placeholder_ && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string typeName)
		{
			return components_.FirstOrDefault(c => !c.destroyed_ && c.GetType().Name == typeName);
		}
		public T[] GetComponents<T>() { return components_.Where(c => !c.destroyed_).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(transform, includeInactive, list);
			if (list.Count == 0 && placeholder_ && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
				list.Add((T)(object)AddComponent(typeof(T)));
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.components_.Where(c => !c.destroyed_).OfType<T>());
			foreach (Transform child in t.children_.ToArray()) Collect(child, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				// Inactive parents are searched too; Unity's GetComponentInParent without
				// includeInactive returns only components on active GameObjects.
				T c = t.gameObject.components_.Where(x => !x.destroyed_).OfType<T>().FirstOrDefault();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			// The message reaches the behaviours even when the GameObject is inactive; Unity sends
			// no message to an inactive object.
			foreach (Component c in components_.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed_) received |= Engine.Call(mb, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		/// <summary>
		/// The options are ignored, so a missing receiver is never reported, and the default is
		/// DontRequireReceiver; Unity's default is RequireReceiver, which logs an error when
		/// nothing receives the message.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
		{
			foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
				Engine.Call(mb, methodName, value, true);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return root;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// Any tag string gives an empty array here (null from FindWithTag) when nothing carries
		/// it; Unity throws when the tag is not defined in the project's tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Tagged(tag).Where(g => g.activeInHierarchy).ToArray(); }

		/// <summary>Instantiate: the same component types on a new object, with fresh placeholders, named X(Clone).</summary>
		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer, placeholder_ = placeholder_, activeSelf_ = activeSelf_ };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = transform.localScale;
			// Every component is on the copy before any is filled and woken, so the fill finds its siblings, as the
			// prefab's references to its own components would.
			var added = new List<(Component, Component)>();
			bool prefab = SceneFill.InPrefab(this);
			foreach (Component c in components_.Skip(1))
			{
				if (c.destroyed_) continue;
				Component nc = copy.Attach(c.GetType());
				if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
				added.Add((nc, prefab ? c : null));
			}
			foreach ((Component nc, Component original) in added) Engine.Created(nc, original);
			foreach (Transform child in transform.children_.ToArray())
			{
				GameObject cc = child.gameObject.Clone(child.localPosition, child.localRotation);
				cc.name = child.gameObject.name;
				cc.transform.SetParent(copy.transform, false);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;
		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_.transform; } }
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }

		public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject_.GetComponentInParent<T>(); }
		public bool CompareTag(string t) { return gameObject_.CompareTag(t); }
		public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject_.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null) { gameObject_.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool enabled_ = true;
		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value) return;
				enabled_ = value;
				if (this is MonoBehaviour mb && gameObject_.activeInHierarchy && mb.awoken_)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
		public bool isActiveAndEnabled { get { return enabled_ && gameObject_.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken_;
		internal bool started_;
		public bool useGUILayout = true;

		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.Unschedule(this, null); }
		public void CancelInvoke(string methodName) { Engine.Unschedule(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.IsScheduled(this, methodName); }
		public bool IsInvoking() { return Engine.IsScheduled(this, null); }

		/// <summary>
		/// The coroutine starts even when the GameObject is inactive; Unity refuses to start it in
		/// that case and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null)); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner_;
		internal string name_;
		internal Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
		internal double wakeAt_;
		internal Func<bool> waitFor_;
		internal bool done_;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds_;
		public WaitForSeconds(float seconds) { seconds_ = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		internal bool isDone_;
		public bool isDone { get { return isDone_; } }
		/// <summary>
		/// Progress jumps from 0 straight to 1, and allowSceneActivation is never read, so the load
		/// finishes either way; in Unity progress climbs, and a false allowSceneActivation holds
		/// the load at 0.9 without activating the scene.
		/// </summary>
		public float progress { get { return isDone_ ? 1f : 0f; } }
		public bool allowSceneActivation = true;
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	/// <summary>
	/// The attribute does nothing here, so adding the component brings no required one with it;
	/// Unity's AddComponent adds the required component as well.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal readonly List<Transform> children_ = new List<Transform>();
		Vector3 localPosition_ = Vector3.zero;
		Quaternion localRotation_ = Quaternion.identity;
		Vector3 localScale_ = Vector3.one;

		public Transform parent
		{
			get { return parent_; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			parent_?.children_.Remove(this);
			parent_ = p;
			p?.children_.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
		}
		public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
		public int childCount { get { return children_.Count; } }
		public Transform GetChild(int index) { return children_[index]; }
		public IEnumerator GetEnumerator() { return children_.ToList().GetEnumerator(); }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children_.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public void DetachChildren() { foreach (Transform c in children_.ToArray()) c.parent = null; }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parent_) if (t == p) return true; return false; }

		public Vector3 localPosition { get { return localPosition_; } set { localPosition_ = value; } }
		public Quaternion localRotation { get { return localRotation_; } set { localRotation_ = value; } }
		public Vector3 localScale { get { return localScale_; } set { localScale_ = value; } }
		public Vector3 localEulerAngles { get { return localRotation_.eulerAngles; } set { localRotation_ = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_); } }

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation_ : parent_.rotation * localRotation_; }
			set { localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_); }
			set { localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space space) { position += space == Space.Self ? rotation * t : t; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation_ = localRotation_ * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target)
		{
			Vector3 dir = target - position;
			if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
	}

	/// <summary>
	/// The frame loop of the player: every live GameObject, Start/Update/FixedUpdate/LateUpdate, Invoke timers,
	/// coroutines, end-of-frame destruction and scene loading from the scene table that the host program sets.
	/// </summary>
	public static class Engine
	{
		/// <summary>Fixed simulated frame step in seconds.</summary>
		public const float FrameStep = 1f / 30f;
		// Every GameObject in creation order (destroyed ones are dropped now and then), the components by
		// type, the objects by tag, and the behaviours that have a frame method, in the order they woke.
		internal static readonly List<GameObject> objects_ = new List<GameObject>();
		static int destroyedCount_;
		static readonly Dictionary<Type, List<Component>> byType_ = new Dictionary<Type, List<Component>>();
		static readonly Dictionary<string, List<GameObject>> byTag_ = new Dictionary<string, List<GameObject>>();
		static readonly List<MonoBehaviour> ticking_ = new List<MonoBehaviour>();
		static readonly Dictionary<Type, bool> ticks_ = new Dictionary<Type, bool>();
		public static IEnumerable<GameObject> Objects { get { return objects_.Where(g => !g.destroyed_).ToArray(); } }

		/// <summary>The live components of exactly or derived from a type, in creation order.</summary>
		public static IEnumerable<Component> Instances(Type type)
		{
			var found = new List<Component>();
			foreach (var kv in byType_)
				if (type.IsAssignableFrom(kv.Key)) found.AddRange(kv.Value.Where(c => !c.destroyed_));
			return found;
		}
		internal static IEnumerable<Type> Types { get { return byType_.Keys.ToArray(); } }
		internal static IEnumerable<Component> ExactInstances(Type type)
		{
			return byType_.TryGetValue(type, out List<Component> list) ? list.Where(c => !c.destroyed_) : Enumerable.Empty<Component>();
		}
		internal static IEnumerable<GameObject> Tagged(string tag) { return byTag_.TryGetValue(tag, out List<GameObject> list) ? list.ToArray() : new GameObject[0]; }

		internal static void Added(Component c)
		{
			if (!byType_.TryGetValue(c.GetType(), out List<Component> list)) byType_[c.GetType()] = list = new List<Component>();
			list.Add(c);
		}
		internal static void Retag(GameObject go, string from, string to)
		{
			if (byTag_.TryGetValue(from, out List<GameObject> old)) old.Remove(go);
			if (!byTag_.TryGetValue(to, out List<GameObject> list)) byTag_[to] = list = new List<GameObject>();
			list.Add(go);
		}

		static bool Ticks(Type type)
		{
			if (!ticks_.TryGetValue(type, out bool t))
				ticks_[type] = t = new[] { "Start", "Update", "FixedUpdate", "LateUpdate" }.Any(n => Method(type, n, 0) != null);
			return t;
		}
		/// <summary>The scene table: builds the root objects of a scene by name. Set by the host program.</summary>
		public static Func<string, bool> SceneBuilder;
		public static string LoadedScene { get; private set; }
		public static int FrameCount { get; private set; }

		class Timer { public MonoBehaviour owner; public string method; public double at; public float repeat; }
		static readonly List<Timer> timers_ = new List<Timer>();
		static readonly List<Coroutine> coroutines_ = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue_ = new List<KeyValuePair<Object, double>>();
		static string pendingScene_;
		static AsyncOperation pendingOp_;
		/// <summary>The frame at whose end the pending scene comes in: the one after the request, as LoadLevelAsync's does.</summary>
		static int pendingFrame_;
		static readonly Dictionary<string, MethodInfo> methods_ = new Dictionary<string, MethodInfo>();

		/// <summary>Clears every object and timer, for a fresh start in the same process.</summary>
		public static void Reset()
		{
			objects_.Clear(); byType_.Clear(); byTag_.Clear(); ticking_.Clear(); destroyedCount_ = 0; timers_.Clear(); coroutines_.Clear(); destroyQueue_.Clear();
			pendingScene_ = null; pendingOp_ = null; LoadedScene = null; FrameCount = 0;
			Time.Reset();
			Input.Reset();
			SceneFill.Reset();
		}

		internal static void Register(GameObject go) { objects_.Add(go); }

		internal static MethodInfo Method(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			if (!methods_.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
				methods_[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message method by name, with the value when it takes one; true if one was found.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value, bool allowArg)
		{
			MethodInfo m = null;
			if (allowArg) m = Method(mb.GetType(), name, 1);
			object[] args = null;
			if (m != null) args = new[] { value };
			else m = Method(mb.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				if (ThrowErrors) throw new Exception(mb.GetType().Name + "." + name + " on " + mb.gameObject.name, e.InnerException);
			}
			return true;
		}

		/// <summary>Tests set this so that an exception in game code fails them instead of being logged.</summary>
		public static bool ThrowErrors;

		internal static void Created(Component c, Component prefab = null)
		{
			SceneFill.Fill(c, prefab);
			if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken_) return;
			mb.awoken_ = true;
			if (Ticks(mb.GetType())) ticking_.Add(mb);
			Call(mb, "Awake", null, false);
			if (mb.enabled && !mb.destroyed_) Call(mb, "OnEnable", null, false);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (GameObject g in Subtree(go))
			{
				if (!g.activeSelf_ && g != go) continue;
				foreach (Component c in g.components_.ToArray())
				{
					if (!(c is MonoBehaviour mb) || c.destroyed_) continue;
					if (nowActive)
					{
						if (!mb.awoken_) Wake(mb);
						else if (mb.enabled) Call(mb, "OnEnable", null, false);
					}
					else if (mb.awoken_ && mb.enabled)
					{
						Call(mb, "OnDisable", null, false);
						coroutines_.RemoveAll(r => r.owner_ == mb);
					}
				}
			}
		}

		static List<GameObject> Subtree(GameObject go)
		{
			var list = new List<GameObject> { go };
			foreach (Transform child in go.transform.children_.ToArray()) list.AddRange(Subtree(child.gameObject));
			return list;
		}

		internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeat)
		{
			timers_.Add(new Timer { owner = owner, method = method, at = Time.timeAsDouble + Math.Max(0f, delay), repeat = repeat });
		}
		internal static void Unschedule(MonoBehaviour owner, string method) { timers_.RemoveAll(t => t.owner == owner && (method == null || t.method == method)); }
		internal static bool IsScheduled(MonoBehaviour owner, string method) { return timers_.Any(t => t.owner == owner && (method == null || t.method == method)); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner_ = owner, name_ = routine.GetType().Name };
			co.stack_.Push(routine);
			Step(co);
			if (!co.done_) coroutines_.Add(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			coroutines_.RemoveAll(c => c.owner_ == owner && (name == null || c.name_.Contains("<" + name + ">")));
		}

		/// <summary>Runs a coroutine until its next wait.</summary>
		static void Step(Coroutine co)
		{
			co.waitFor_ = null;
			while (co.stack_.Count > 0)
			{
				IEnumerator top = co.stack_.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					co.done_ = true;
					if (ThrowErrors) throw;
					return;
				}
				if (!more) { co.stack_.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack_.Push(nested); continue; }
				// WaitForEndOfFrame falls to the last case and resumes in the next frame; Unity
				// resumes it at the end of the same frame, after rendering.
				if (y is WaitForSeconds w) co.wakeAt_ = Time.timeAsDouble + w.seconds_;
				else if (y is WWW www) co.waitFor_ = () => www.isDone;
				else if (y is AsyncOperation op) co.waitFor_ = () => op.isDone;
				else if (y is Coroutine other) co.waitFor_ = () => other.done_;
				else co.wakeAt_ = Time.timeAsDouble + 1e-9;
				return;
			}
			co.done_ = true;
		}

		internal static void QueueDestroy(Object o, float delay) { destroyQueue_.Add(new KeyValuePair<Object, double>(o, Time.timeAsDouble + delay)); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed_) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children_.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components_.ToArray()) DestroyComponent(c, active);
				go.transform.parent_?.children_.Remove(go.transform);
				go.destroyed_ = true;
				if (byTag_.TryGetValue(go.tag, out List<GameObject> tagged)) tagged.Remove(go);
				destroyedCount_++;
			}
			else if (o is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components_.Remove(c);
			}
			else o.destroyed_ = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb && mb.awoken_)
			{
				if (active && mb.enabled) Call(mb, "OnDisable", null, false);
				Call(mb, "OnDestroy", null, false);
			}
			timers_.RemoveAll(t => t.owner == c);
			coroutines_.RemoveAll(r => r.owner_ == c);
			c.destroyed_ = true;
			destroyedCount_++;
		}

		internal static AsyncOperation LoadScene(string name)
		{
			pendingScene_ = name;
			pendingFrame_ = FrameCount + 1;
			pendingOp_ = new AsyncOperation();
			return pendingOp_;
		}

		/// <summary>Builds a scene at once (the host's first scene).</summary>
		public static void Load(string scene)
		{
			foreach (GameObject go in Objects.ToArray())
				if (!go.dontDestroy_ && go.transform.parent == null) DestroyNow(go);
			Compact();
			LoadedScene = scene;
			Debug.Log("Loading scene " + scene);
			if (SceneBuilder == null || !SceneBuilder(scene)) Debug.LogError("No scene named " + scene + " in the scene table");
		}

		/// <summary>The host's quit: every active object hears OnApplicationQuit.</summary>
		public static void Quit()
		{
			foreach (GameObject go in Objects)
				if (go.activeInHierarchy) go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Destroyed objects and components are dropped from the registries now and then, not one by one.</summary>
		static void Compact()
		{
			objects_.RemoveAll(g => g.destroyed_);
			foreach (List<Component> list in byType_.Values) list.RemoveAll(c => c.destroyed_);
			destroyedCount_ = 0;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			ticking_.RemoveAll(mb => mb.destroyed_);
			foreach (MonoBehaviour mb in ticking_.ToArray())
				if (mb.enabled && !mb.destroyed_ && mb.gameObject.activeInHierarchy) yield return mb;
		}

		/// <summary>One frame: Start, FixedUpdate, Update, timers, coroutines, LateUpdate, then destruction and a scene asked for in the frame before.</summary>
		public static void Frame()
		{
			FrameCount++;
			// Game time moves by the fixed step each frame, however long the frame really took,
			// and FixedUpdate below runs exactly once per frame; in Unity FixedUpdate runs on its
			// own fixed step, zero or several times a frame.
			Time.Advance(FrameStep);
			foreach (MonoBehaviour mb in Live())
			{
				if (mb.started_) continue;
				mb.started_ = true;
				Call(mb, "Start", null, false);
			}
			foreach (MonoBehaviour mb in Live()) if (mb.started_) Call(mb, "FixedUpdate", null, false);
			foreach (MonoBehaviour mb in Live()) if (mb.started_ && !mb.destroyed_) Call(mb, "Update", null, false);
			// Physics steps after Update here; in Unity the physics step follows FixedUpdate,
			// before Update.
			Physics.Step();
			foreach (Timer t in timers_.Where(t => t.at <= Time.timeAsDouble).OrderBy(t => t.at).ToArray())
			{
				if (!timers_.Contains(t)) continue;
				if (t.repeat > 0f) t.at += t.repeat; else timers_.Remove(t);
				if (t.owner.destroyed_ || !t.owner.gameObject.activeInHierarchy && t.repeat > 0f) continue;
				if (!Call(t.owner, t.method, null, false)) Debug.LogError("Invoke: no method " + t.method + " on " + t.owner.GetType().Name);
			}
			foreach (Coroutine co in coroutines_.ToArray())
			{
				if (co.done_ || co.owner_.destroyed_) { coroutines_.Remove(co); continue; }
				if (co.waitFor_ != null ? !co.waitFor_() : co.wakeAt_ > Time.timeAsDouble) continue;
				Step(co);
				if (co.done_) coroutines_.Remove(co);
			}
			foreach (MonoBehaviour mb in Live()) if (mb.started_ && !mb.destroyed_) Call(mb, "LateUpdate", null, false);
			foreach (var d in destroyQueue_.Where(d => d.Value <= Time.timeAsDouble).ToArray())
			{
				destroyQueue_.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (destroyedCount_ > 1000) Compact();
			if (pendingScene_ != null && FrameCount >= pendingFrame_)
			{
				string scene = pendingScene_;
				AsyncOperation op = pendingOp_;
				pendingScene_ = null;
				Load(scene);
				op.isDone_ = true;
			}
		}
	}
}

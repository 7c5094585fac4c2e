// Stand-in for the game engine (not the engine): objects, components, messages, Instantiate,
// Destroy, Find*, tags, the Transform hierarchy, Time, Debug and the frame driver (PlayerLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { HideAndDontSave = 61 }
	public enum Space { World = 0, Self = 1 }
	public class MissingReferenceException : SystemException { public MissingReferenceException(string message) : base(message) { } }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }
		public HideFlags hideFlags { get; set; }
		/// <summary>
		/// The runtime's identity hash stands in for an instance ID here; unlike Unity's instance
		/// IDs, it is not guaranteed to be unique.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Scene.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Scene.Clone(original, parent, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Scene.Clone(original, null, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!Dead(obj)) Scene.pendingDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}
		public static void DestroyImmediate(Object obj) { Scene.DestroyNow(obj); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Scene.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		public Transform transform { get; private set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, where assigning a tag that
		/// is not defined in the Tag Manager throws.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
		{
			foreach (var t in components) if (t != typeof(RectTransform)) AddComponent(t);
		}
		internal GameObject(string name, bool asRect)
		{
			this.name = name;
			transform = asRect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Scene.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (selfActive == value || destroyed) return;
			var before = Scene.ActiveStates(this);
			selfActive = value;
			Scene.ActiveChanged(before);
		}
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Scene.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (var go in Scene.Subtree(this))
				if (includeInactive || go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			// Parents are searched whether they are active or not, unlike Unity, whose
			// GetComponentInParent without includeInactive returns only components on active
			// objects.
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>
		/// A message that no script receives is dropped silently here, unlike Unity, whose default
		/// SendMessageOptions.RequireReceiver logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray()) if (c is MonoBehaviour) Scene.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			// Only a plain name is matched here, unlike Unity, where a name containing a slash is
			// read as a path through the hierarchy.
			return Scene.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object carries, or one never defined, just gives an empty array here,
			// unlike Unity, which throws for a tag not defined in the Tag Manager.
			return Scene.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public bool CompareTag(string tag) { return owner.tag == tag; }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && awoken) Scene.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal bool awoken, started;
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.MoveNext();
			return co;
		}
		public void StopCoroutine(IEnumerator routine) { foreach (var co in coroutines) if (co.root == routine) co.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { foreach (var co in coroutines) co.done = true; }
		public static void print(object message) { Debug.Log(message); }
		/// <summary>No script here calls Invoke, so there is never a pending call to cancel.</summary>
		public void CancelInvoke(string methodName) { }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators, stepped once a frame after Update.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		float resumeAt = float.MinValue;
		object waitingOn;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

		internal void MoveNext()
		{
			if (done) return;
			if (Time.time < resumeAt) return;
			if (waitingOn is Coroutine co && !co.done) return;
			if (waitingOn is AsyncOperation op && !op.isDone) return;
			waitingOn = null;
			while (stack.Count > 0 && !done)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					// As the engine does, a failing coroutine is logged and ends; its caller goes on.
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more) { stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				else waitingOn = y;
				return;
			}
			done = true;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			var before = Scene.ActiveStates(gameObject);
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			Scene.ActiveChanged(before);
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			var local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
			var v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}

	public class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public class Debug
	{
		/// <summary>Everything logged, kept so a host can read it back.</summary>
		public static readonly List<string> Logs = new List<string>();
		public static void Log(object message) { Logs.Add("" + message); }
		public static void LogWarning(object message) { Logs.Add("warning: " + message); }
		public static void LogError(object message) { Logs.Add("error: " + message); }
		public static void LogException(Exception exception) { Logs.Add("exception: " + exception); }
		/// <summary>
		/// Draws nothing here, unlike Unity, which shows the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>
	/// The frame driver of this stand-in: Step(dt) runs one frame (Start, FixedUpdate, physics and
	/// agents, Update, coroutines, LateUpdate, end-of-frame work, destroys); Reset clears the scene.
	/// </summary>
	public static class PlayerLoop
	{
		/// <summary>Hooks other parts of the stand-in add: physics before Update, rendering after LateUpdate.</summary>
		internal static readonly List<Action<float>> physicsSteps = new List<Action<float>>();
		internal static readonly List<Action> endOfFrameSteps = new List<Action>();
		/// <summary>Called by Reset, for parts of the stand-in that keep static state.</summary>
		public static event Action OnReset;

		public static void Reset()
		{
			Scene.objects.Clear();
			Scene.pendingDestroys.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.fixedDeltaTime = 0.02f;
			Debug.Logs.Clear();
			Random.InitState(0);
			OnReset?.Invoke();
		}

		public static void Run(int frames, float dt = 0.02f)
		{
			for (int i = 0; i < frames; i++) Step(dt);
		}

		public static void Step(float dt = 0.02f)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Time.frameCount++;
			StartPending();
			// FixedUpdate is sent exactly once per Step, whatever dt and fixedDeltaTime are,
			// unlike Unity, which runs it as many times as whole fixed steps fit into the elapsed
			// time, possibly none.
			Scene.Each("FixedUpdate");
			foreach (var step in physicsSteps.ToArray()) step(dt);
			StartPending();
			Scene.Each("Update");
			foreach (var mb in Scene.Behaviours().OfType<MonoBehaviour>())
			{
				// A coroutine started earlier in this same Step, from Start or Update, is stepped
				// again here at once, so a yield return null just after it starts is passed in the
				// same frame, unlike Unity, which resumes it only on the next frame.
				foreach (var co in mb.coroutines.ToArray()) co.MoveNext();
				mb.coroutines.RemoveAll(c => c.done);
			}
			Scene.Each("LateUpdate");
			foreach (var step in endOfFrameSteps.ToArray()) step();
			// OnGUI is sent once per frame here, unlike Unity, which sends it once for each GUI
			// event, at least a layout and a repaint pass every frame.
			Scene.Each("OnGUI");
			Scene.RunDestroys();
		}

		static void StartPending()
		{
			foreach (var b in Scene.Behaviours())
			{
				if (b.started || !b.enabled || b.destroyed) continue;
				b.started = true;
				if (Scene.Call(b, "Start") is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
		}
	}

	/// <summary>The one scene of this stand-in: its objects, messages, cloning and destroys.</summary>
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<float, Object>> pendingDestroys = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static object Call(Component target, string name, object arg = null)
		{
			var type = target.GetType();
			if (!methods.TryGetValue((type, name), out var m))
			{
				for (var t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				// As the engine does, an exception in a message is logged and the frame goes on.
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>Live components on active objects, in creation order.</summary>
		internal static IEnumerable<Component> Components()
		{
			foreach (var go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
					if (!c.destroyed && go.activeInHierarchy) yield return c;
			}
		}

		/// <summary>Awoken behaviours on active objects, in creation order.</summary>
		internal static IEnumerable<Behaviour> Behaviours() { return Components().OfType<Behaviour>().Where(b => b.awoken); }

		internal static void Each(string message)
		{
			foreach (var b in Behaviours()) if (b.enabled && b.started && b is MonoBehaviour) Call(b, message);
		}

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (var child in root.transform.children.ToArray())
				foreach (var go in Subtree(child.gameObject)) yield return go;
		}

		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
		{
			return Subtree(root).Select(g => new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)).ToList();
		}

		/// <summary>Sends Awake/OnEnable or OnDisable to the objects whose active state changed.</summary>
		internal static void ActiveChanged(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var pair in before)
			{
				var go = pair.Key;
				bool now = go.activeInHierarchy;
				if (now == pair.Value) continue;
				foreach (var c in go.components.ToArray())
				{
					if (c.destroyed) continue;
					if (now) Wake(c);
					else if (c is Behaviour b && b.enabled && b.awoken)
					{
						Call(b, "OnDisable");
						if (b is MonoBehaviour mb) mb.StopAllCoroutines();
					}
				}
			}
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
		}

		internal static void RunDestroys()
		{
			var due = pendingDestroys.Where(p => p.Key <= Time.time + 1e-6f).ToList();
			pendingDestroys.RemoveAll(p => due.Contains(p));
			foreach (var p in due) DestroyNow(p.Value);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToArray()) DestroyComponent(c);
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b && b.awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		/// <summary>
		/// Instantiate: clones the whole hierarchy with its components and their serialized fields;
		/// references into the original point into the clone. Awake and OnEnable follow.
		/// </summary>
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component)) return CloneAsset(original);
			var sourceRoot = original is GameObject g ? g : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(sourceRoot, map);
			foreach (var pair in map)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			if (parent != null) copy.transform.SetParent(parent, false);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy)
				foreach (var go in Subtree(copy).ToList())
					if (go.activeInHierarchy) foreach (var c in go.components.ToArray()) Wake(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			bool root = map.Count == 0;
			var copy = new GameObject(source.name + (root ? "(Clone)" : ""), source.transform is RectTransform);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.selfActive = source.selfActive;
			map[source] = copy;
			map[source.transform] = copy.transform;
			var from = source.transform;
			copy.transform.localPosition = root ? from.position : from.localPosition;
			copy.transform.localRotation = root ? from.rotation : from.localRotation;
			copy.transform.localScale = root ? from.lossyScale : from.localScale;
			foreach (var c in source.components)
			{
				if (c.destroyed || c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in source.transform.children)
			{
				var cg = CopyTree(child.gameObject, map);
				cg.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Type[] StopTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			for (var t = from.GetType(); !StopTypes.Contains(t); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engineField = t.Assembly == engine;
					bool serialized = engineField || (f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), true);
					if (!serialized || f.IsDefined(typeof(NonSerializedAttribute), true) || (engineField && f.IsInitOnly && !IsList(f.FieldType))) continue;
					var value = CopyValue(f.GetValue(from), map, engineField && f.IsInitOnly);
					if (engineField && f.IsInitOnly && value is IList items)
					{
						var target = (IList)f.GetValue(to);
						target.Clear();
						foreach (var item in items) target.Add(item);
					}
					else f.SetValue(to, value);
				}
			}
		}

		static bool IsList(Type t) { return typeof(IList).IsAssignableFrom(t); }

		static object CopyValue(object value, Dictionary<Object, Object> map, bool forceCopy = false)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			var type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType && type.Assembly == engine) return value;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				var copy = Activator.CreateInstance(type, true);
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			// Any other reference value, such as an instance of a class without the Serializable
			// attribute, goes to the clone as the same shared instance, unlike Unity, which does
			// not serialize such a field and leaves the clone's field at its initial value.
			return value;
		}

		static Object CloneAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			foreach (var f in original.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(copy, f.GetValue(original));
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}

// Engine stand-in (UnityEngine core): objects, components, transforms, behaviours and the frame loop.
// The engine itself is not on this machine; this is a plain replacement of the part of its API that
// the scripts and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName = "";
		internal bool destroyed;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		public static implicit operator bool(Object o) { return o is not null && !o.IsDestroyed; }

		internal virtual bool IsDestroyed { get { return destroyed; } }

		public static void Destroy(Object obj) { if (obj is not null) Scene.pendingDestroy.Add(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, since any other Object fails the cast, while
			// Unity's Instantiate also clones a single component or asset.
			GameObject copy = Scene.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool IsDestroyed { get { return destroyed || gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public GUIText guiText { get { return gameObject.guiText; } }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }

		// Called once the component is on its object.
		internal virtual void OnAdded() { }
	}
}

namespace UnityEngine
{
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		// A prefab takes no part in the frame loop or tag searches; its Instantiate copies do.
		public bool isPrefab;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			Scene.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		// True while the object and all its parents are live, active and not prefabs.
		public bool inScene
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.destroyed || !t.gameObject.active || t.gameObject.isPrefab) return false;
				return true;
			}
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Scene.components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			// As the engine's serializer leaves them on scene objects: empty curves, empty strings.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.FieldType == typeof(AnimationCurve) && f.GetValue(c) == null) f.SetValue(c, new AnimationCurve());
				if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
			}
			c.OnAdded();
			return c;
		}
		public Component AddComponent(string type) { return AddComponent(Scene.FindType(type)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public Component GetComponent(string type) { Type t = Scene.FindType(type); return t == null ? null : GetComponent(t); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>
		/// Inactive descendants are collected too, whereas Unity's GetComponentsInChildren(Type)
		/// skips inactive objects unless asked to include them.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}
		void Collect(Type type, List<Component> found)
		{
			found.AddRange(components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
			foreach (Transform child in transform.children) child.gameObject.Collect(type, found);
		}
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		/// <summary>
		/// A tag that no object has just gives an empty array, where Unity throws for a tag that is
		/// not defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene.objects.Where(o => o.tag == tag && o.inScene).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		// Not an engine call here: the player's way to reach a named object.
		public static GameObject Find(string name) { return Scene.objects.LastOrDefault(o => o.name == name && !o.destroyed && !InPrefab(o.transform)); }
		static bool InPrefab(Transform t) { return t != null && (t.gameObject.isPrefab || InPrefab(t.parent)); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set
			{
				// As the engine does, a rotation is kept of unit length (scripts may set its fields).
				float m = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				if (m > 0) value = new Quaternion(value.x / m, value.y / m, value.z / m, value.w / m);
				localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
			}
		}
		internal void SetParentLocal(Transform p) { parentTransform = p; p.children.Add(this); }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return parent == null ? local : parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { LookAt(target, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			if (c.Step()) Scene.coroutines.Add(c);
			return c;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;

		// Runs up to the next yield; false once the routine has ended.
		internal bool Step()
		{
			try { return routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e); return false; }
		}
		/// <summary>
		/// Only an unfinished WWW holds a coroutine back. Anything else it yields, WaitForSeconds
		/// included, resumes it on the next frame, unlike Unity.
		/// </summary>
		internal bool Waiting { get { return routine.Current is WWW www && !www.isDone; } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// Does nothing here: AddComponent never adds the required type, whereas Unity adds it
		/// along with the component.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable fields here, while in Unity Screen.width and height are
		/// read-only and report the real display.
		/// </summary>
		public static int width = 768;
		public static int height = 1024;
	}

	// Not an engine class: the scene that the engine would load, and its frame loop.
	public static class Scene
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static void Clear()
		{
			objects.Clear();
			components.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			Input.SetTouches();
			GUI.Reset();
		}

		internal static Type FindType(string name)
		{
			if (!types.TryGetValue(name, out Type found))
			{
				found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				types[name] = found;
			}
			return found;
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (m == null) return;
			// As the engine does, a script's exception is logged and the frame goes on.
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.inScene; }

		// One frame: Start new behaviours, Update all, resume coroutines, OnGUI all, then remove what
		// Destroy marked. Behaviours made during the frame run from the next one.
		public static void RunFrame()
		{
			List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b)) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner.destroyed || c.owner.gameObject.destroyed || (!c.Waiting && !c.Step())) coroutines.Remove(c);
			GUI.BeginFrame();
			// OnGUI is called once per frame here, whereas Unity calls it once per GUI event, so
			// at least twice a frame: layout, then repaint.
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b)) Call(b, "OnGUI");
			foreach (Object o in pendingDestroy)
			{
				o.destroyed = true;
				if (o is GameObject g) DestroyTree(g);
				else if (o is Component c) { c.gameObject.components.Remove(c); components.Remove(c); }
			}
			pendingDestroy.Clear();
			Input.EndFrame();
		}

		static void DestroyTree(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			components.RemoveAll(c => c.gameObject == g);
			foreach (Transform child in g.transform.children) DestroyTree(child.gameObject);
		}

		// Copies an object with its children and components; references inside the copied hierarchy
		// point at the copies, curves are copied, other references are shared.
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(original, null, map);
			root.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			return root;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			if (parent != null) copy.transform.SetParentLocal(parent);
			foreach (Component c in original.components)
				if (!(c is Transform)) map[c] = copy.Attach(c.GetType());
			foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					// Every field is copied, private and unserialized ones included, while Unity's
					// Instantiate carries only serialized fields.
					if (f.Name == "children" || f.Name == "parentTransform" || f.Name == "started") continue;
					object v = f.GetValue(from);
					if (v is AnimationCurve curve) v = new AnimationCurve(curve.keys);
					else if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is System.Array a) v = a.Clone();
					f.SetValue(to, v);
				}
		}
	}
}

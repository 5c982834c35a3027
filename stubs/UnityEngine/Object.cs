// Stand-in for the Unity engine: objects, components and the lifecycle that Unity runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void Destroy (Object obj)
		{
			Engine.toDestroy.Add (obj);
		}

		internal virtual void Kill ()
		{
			destroyed = true;
		}

		// Clones the whole tree: new components, serialised fields copied, references inside the tree
		// pointed at the clones; Awake runs once the clone is in place.
		public static T Instantiate<T> (T original, Transform parent) where T : Object
		{
			// Unlike Unity, only a GameObject can be cloned, and list, array and
			// serialisable-class fields are not copied, so the clone keeps its defaults for them.
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject source = original as GameObject;
			GameObject copy = Clone (source, map);
			foreach (KeyValuePair<Object, Object> p in map) {
				if (p.Key is Component) {
					CopyFields (p.Key, p.Value, map);
				} else {
					((GameObject)p.Value).active = ((GameObject)p.Key).active;
				}
			}
			copy.transform.parent = parent;
			return (T)map [original];
		}

		private static GameObject Clone (GameObject g, Dictionary<Object, Object> map)
		{
			GameObject c = new GameObject (g.name);
			c.active = false;
			map [g] = c;
			map [g.transform] = c.transform;
			foreach (Component comp in g.components.Skip (1)) {
				map [comp] = c.Attach (comp.GetType ());
			}
			foreach (Transform t in g.transform) {
				Clone (t.gameObject, map).transform.parent = c.transform;
			}
			return c;
		}

		private static void CopyFields (Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType (); t != typeof (Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					if ((f.IsPublic || f.IsDefined (typeof (SerializeField))) && (ft.IsValueType || ft == typeof (string) || typeof (Object).IsAssignableFrom (ft))) {
						object v = f.GetValue (src);
						f.SetValue (dst, v is Object o && map.ContainsKey (o) ? map [o] : v);
					}
				}
			}
		}
	}

	// Runs what Unity's player loop would: one RunFrame is one frame.
	public static class Engine
	{
		internal static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour> ();
		internal static readonly List<Object> toDestroy = new List<Object> ();

		public static void RunFrame ()
		{
			foreach (MonoBehaviour m in toStart.ToArray ()) {
				if (m.gameObject.activeInHierarchy && toStart.Remove (m)) {
					Call (m, "Start");
				}
			}
			foreach (Object o in toDestroy) {
				o.Kill ();
			}
			toDestroy.Clear ();
		}

		internal static void Call (object o, string method)
		{
			o.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (o, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;

		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			all.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Wakes newly active components but, unlike Unity, calls no OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
			Wake ();
		}

		internal void Wake ()
		{
			if (activeInHierarchy) {
				foreach (Component c in components.Where (c => !c.awake).ToArray ()) {
					c.awake = true;
					Engine.Call (c, "Awake");
				}
				foreach (Transform t in transform) {
					t.gameObject.Wake ();
				}
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component
		{
			T c = (T)Attach (typeof (T));
			Wake ();
			return c;
		}

		internal Component Attach (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (!components.Any (r.type.IsInstanceOfType)) {
					Attach (r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour m) {
				Engine.toStart.Add (m);
			}
			return c;
		}

		internal override void Kill ()
		{
			base.Kill ();
			all.Remove (this);
			foreach (Component c in components) {
				c.Kill ();
				Engine.toStart.Remove (c as MonoBehaviour);
			}
			foreach (Transform t in transform) {
				t.gameObject.Kill ();
			}
			if (transform.parent && !transform.parent.destroyed) {
				transform.parent.children.Remove (transform);
			}
		}
	}

	public class Component : Object
	{
		internal bool awake;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				gameObject.Wake ();
			}
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator ();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field, so setting it runs no OnEnable or OnDisable, which Unity would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Unlike Unity, which resumes a coroutine over later frames and waits on what it yields,
		/// this runs it to the end at once and returns nothing.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext ()) {
			}
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only constructs the object, whereas Unity's CreateInstance also runs Awake and OnEnable.
		/// </summary>
		public static T CreateInstance<T> () where T : ScriptableObject, new()
		{
			return new T ();
		}
	}
}

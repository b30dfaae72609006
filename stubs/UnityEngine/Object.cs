// Stand-in for the Unity 4 engine (not the engine): Object, GameObject, Component, Behaviour and
// MonoBehaviour, with only the members that the scripts in src/ use. EngineHost.cs runs them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string ownName;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		// A destroyed object compares equal to null and tests false, as in the engine.
		static bool Alive (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return Alive(o); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString () { return name; }

		public static Object Instantiate (Object original) {
			// Only a GameObject can be cloned here: any other Object makes the cast throw, unlike
			// Unity, which also instantiates a component together with its object.
			return EngineHost.Clone((GameObject)original, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return EngineHost.Clone((GameObject)original, g => { g.transform.position = position; g.transform.rotation = rotation; });
		}

		public static void Destroy (Object obj, float t = 0) {
			EngineHost.destroys.Add((obj, Time.time + t));
		}

		public static Object[] FindObjectsOfType (Type type) {
			Component[] found = EngineHost.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Object[] result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) {
			this.name = name;
			components.Add(new Transform { go = this });
			EngineHost.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive (bool value) {
			activeSelf = value;
			if (value) EngineHost.AwakeTree(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { go = this };
			components.Add(c);
			EngineHost.AwakeTree(this);
			return c;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>This object's and its active children's, the object itself first.</summary>
		public T[] GetComponentsInChildren<T> () where T : class {
			return EngineHost.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public T GetComponentInChildren<T> () where T : class {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>Host side: calls every method of that name on this object's behaviours.</summary>
		public void SendMessage (string methodName, object value = null) {
			if (!activeInHierarchy) return;
			// A message that no behaviour has a method for is dropped silently in this stub,
			// whereas Unity by default logs an error when nothing receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) EngineHost.Call(b, methodName, value);
		}

		public static GameObject Find (string name) {
			return EngineHost.Live().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return EngineHost.Live().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }

		public T GetComponent<T> () where T : class {
			return go.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) {
			EngineHost.invokes.Add((this, methodName, Time.time + time));
		}
	}
}

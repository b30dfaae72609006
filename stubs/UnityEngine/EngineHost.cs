// Stand-in, host side (not engine API): what the engine's player, physics, GUI and touch input do
// for the scripts. It registers scene layouts and assets, loads a scene, steps frames, feeds input
// and delivers messages. The example, the tests and any other driver use it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class EngineHost {
		public const float FrameLength = 1f / 60;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(Object o, float at)> destroys = new List<(Object, float)>();
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>();
		static bool loading;

		/// <summary>Set by Application.Quit; the host reads it.</summary>
		public static bool QuitRequested;
		/// <summary>What the scripts' callbacks threw; each is printed and the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Registers the code that builds a scene's objects under the scene's name.</summary>
		public static void Register (string sceneName, Action layout) { layouts[sceneName] = layout; }

		/// <summary>Registers an asset under a Resources path. Its objects are not scene objects.</summary>
		public static void Asset (string path, Func<Object> make) {
			loading = true;
			try {
				Object asset = make();
				if (asset is GameObject) foreach (GameObject g in Tree((GameObject)asset)) scene.Remove(g);
				assets[path] = asset;
			}
			finally { loading = false; }
		}

		/// <summary>Destroys every scene object, builds the layout, then wakes its active behaviours.</summary>
		public static void Load (string sceneName) {
			Action layout;
			if (!layouts.TryGetValue(sceneName, out layout)) {
				Console.Error.WriteLine("Level '" + sceneName + "' couldn't be loaded: it is not registered");
				return;
			}
			foreach (GameObject g in scene.ToList()) Kill(g);
			invokes.Clear();
			destroys.Clear();
			Application.loadedLevelName = sceneName;
			loading = true;
			try { layout(); }
			finally { loading = false; }
			foreach (GameObject g in scene.ToList()) Wake(g);
		}

		/// <summary>Runs frames of FrameLength: Starts, FixedUpdate, Update, Invokes, LateUpdate, Destroys, LoadLevel.</summary>
		public static void Step (int frames = 1) {
			for (int i = 0; i < frames; i++) {
				Input.down.UnionWith(Input.pressed);
				Input.pressed.Clear();
				Time.deltaTime = FrameLength * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started && Live(b)) { b.started = true; Call(b, "Start", null); }
				if (Time.timeScale > 0) Each("FixedUpdate");
				Each("Update");
				foreach (var v in invokes.Where(v => v.at <= Time.time).OrderBy(v => v.at).ToList()) {
					invokes.Remove(v);
					if (!v.b.destroyed) Call(v.b, v.method, null);
				}
				Each("LateUpdate");
				foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) {
					destroys.Remove(d);
					Kill(d.o);
				}
				Input.down.Clear();
				if (pendingLevel != null) {
					string name = pendingLevel;
					pendingLevel = null;
					Load(name);
				}
			}
		}

		/// <summary>Clears objects, assets, prefs, time and input for a fresh run; layouts stay registered.</summary>
		public static void Reset () {
			foreach (GameObject g in scene.ToList()) Kill(g);
			assets.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			PlayerPrefs.DeleteAll();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.axes.Clear();
			Input.pressed.Clear();
			Input.keys.Clear();
			Input.acceleration = Vector3.zero;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = null;
			QuitRequested = false;
			Errors.Clear();
		}

		public static void SetAxis (string axisName, float value) { Input.axes[axisName] = value; }
		/// <summary>The button reads as down in the next frame only.</summary>
		public static void Press (string buttonName) { Input.pressed.Add(buttonName); }
		public static void Hold (KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void SetAcceleration (Vector3 value) { Input.acceleration = value; }

		/// <summary>Physics: delivers OnTrigger{phase} to both objects, each with the other's collider.</summary>
		public static void Trigger (GameObject a, GameObject b, string phase = "Enter") {
			if (!a.collider.enabled || !b.collider.enabled) return;
			a.SendMessage("OnTrigger" + phase, b.collider);
			b.SendMessage("OnTrigger" + phase, a.collider);
		}

		/// <summary>Physics: delivers OnCollision{phase}; a gets the contact normal, b its reverse.</summary>
		public static void Collide (GameObject a, GameObject b, Vector3 normal, string phase = "Enter") {
			if (!a.collider.enabled || !b.collider.enabled) return;
			a.SendMessage("OnCollision" + phase, new Collision(b, normal));
			b.SendMessage("OnCollision" + phase, new Collision(a, -normal));
		}

		internal static IEnumerable<GameObject> Live () { return scene.Where(g => g.activeInHierarchy); }

		internal static IEnumerable<GameObject> Tree (GameObject root) {
			return new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
		}

		static bool Live (MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours () {
			return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
		}

		static void Each (string method) {
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, method, null);
		}

		static void Wake (GameObject g) {
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken && !b.destroyed && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null); }
		}

		/// <summary>Awake for the behaviours of the active objects in the tree that never had it (not while loading).</summary>
		internal static void AwakeTree (GameObject root) {
			if (!loading) foreach (GameObject g in Tree(root).ToList()) Wake(g);
		}

		static void Kill (Object o) {
			GameObject root = o as GameObject;
			if (root == null) {
				Component c = o as Component;
				if (c != null) { c.destroyed = true; c.gameObject.components.Remove(c); }
				return;
			}
			foreach (GameObject g in Tree(root).ToList()) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				scene.Remove(g);
			}
			root.transform.parent?.children.Remove(root.transform);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Call (MonoBehaviour b, string method, object value) {
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), method), out m))
				methods[(b.GetType(), method)] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) {
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(b.GetType().Name + "." + method + ": " + e.InnerException);
			}
		}

		/// <summary>A new object tree: same names (the root's with "(Clone)"), tags, layers, active state
		/// and local poses; each component made new with its public fields copied, references inside the
		/// tree pointed at the copies.</summary>
		internal static GameObject Clone (GameObject original, Action<GameObject> place) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			place?.Invoke(copy);
			AwakeTree(copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1)) {
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			Array array = value as Array;
			if (array == null) return value;
			Array result = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
			return result;
		}
	}
}

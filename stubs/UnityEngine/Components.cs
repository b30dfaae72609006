// Stand-in for the Unity 4 engine (not the engine): the built-in components that the scripts use.
// No physics, rendering or audio output: they keep the values the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>No simulation: AddForce only changes the velocity, as for a mass of 1.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;

		public void AddForce (Vector3 force) { velocity += force * EngineHost.FrameLength; }
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class CharacterController : Collider {
		/// <summary>Moves by speed times deltaTime on x and z.</summary>
		public bool SimpleMove (Vector3 speed) {
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public struct ContactPoint {
		public Vector3 normal;
	}

	/// <summary>Made by the host when it delivers a collision.</summary>
	public class Collision {
		public GameObject gameObject { get; private set; }
		public ContactPoint[] contacts { get; private set; }

		internal Collision (GameObject other, Vector3 normal) {
			gameObject = other;
			contacts = new[] { new ContactPoint { normal = normal } };
		}
	}

	public class Camera : Behaviour {
		/// <summary>The first camera on an object tagged MainCamera.</summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		/// <summary>A plain orthographic mapping: 50 pixels a unit around the camera, on a 960 x 640 screen.</summary>
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(480 + d.x * 50, 320 + d.y * 50, d.z);
		}
	}

	/// <summary>Keeps the float parameters the scripts set, by name.</summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		/// <summary>Nothing reads the flags back, so none is kept.</summary>
		public void SetBool (string name, bool value) { }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
	}
}

// Stand-in for the Unity 4 engine (not the engine): Time, Application, PlayerPrefs, Resources,
// Input and Debug, as static state that EngineHost sets and steps.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		/// <summary>The frame's length times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>Scaled time since the start.</summary>
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum KeyCode { None, LeftControl }

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform { get; set; }

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel (string name) { EngineHost.pendingLevel = name; }

		/// <summary>Only raises EngineHost.QuitRequested; the host decides.</summary>
		public static void Quit () { EngineHost.QuitRequested = true; }
	}

	/// <summary>Kept in memory; a missing key reads as 0.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt (string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static float GetFloat (string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear(); }
	}

	public static class Resources {
		/// <summary>The asset the host registered under that path, else null.</summary>
		public static Object Load (string path) {
			Object asset;
			return EngineHost.assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 acceleration { get; internal set; }
		public static float GetAxis (string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		/// <summary>True only in the frame after the host pressed the button.</summary>
		public static bool GetButtonDown (string buttonName) { return down.Contains(buttonName); }
		public static bool GetKey (KeyCode key) { return keys.Contains(key); }
	}

	public static class Debug {
		/// <summary>Prints a line on standard error, the stand-in's log.</summary>
		public static void Log (object message) { Console.Error.WriteLine(message); }
	}
}

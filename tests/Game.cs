using System;
using UnityEngine;
using Xunit;

// The engine stand-in keeps global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host side as the engine's player would.</summary>
public static class Game {

	/// <summary>A fresh engine with the example's layouts, then the scene, if one is named.</summary>
	public static void Fresh (string scene = null) {
		EngineHost.Reset();
		Layouts.Register();
		if (scene != null) EngineHost.Load(scene);
	}

	/// <summary>A small scene of its own, registered and loaded as a level would be.</summary>
	public static void Scene (Action layout) {
		Fresh();
		EngineHost.Register("Piece", layout);
		EngineHost.Load("Piece");
	}

	/// <summary>Level n, reached through the board so that its prefs are seeded.</summary>
	public static void Level (int n) {
		Fresh("SelectLvl");
		Step();
		EngineHost.Load("Nivel_" + n);
		Step();
	}

	/// <summary>Steps frames; no script may have thrown.</summary>
	public static void Step (int frames = 1) {
		EngineHost.Step(frames);
		Assert.Empty(EngineHost.Errors);
	}

	public static GameObject Find (string name) { return GameObject.Find(name); }
	public static T Get<T> (string name) where T : class { return Find(name).GetComponent<T>(); }
	public static string Text (string name) { return Get<dfTextbox>(name).Text; }
	public static void Click (string name) { Find(name).SendMessage("OnClick"); }
	public static GameObject Player { get { return Find("Player"); } }
	public static MiPlayer Hero { get { return Get<MiPlayer>("Player"); } }
	public static ControlGlobal Control { get { return Get<ControlGlobal>("ControlGlobal"); } }

	/// <summary>Touches the five energy points, then the exit.</summary>
	public static void Finish () {
		for (int i = 1; i <= 5; i++) {
			EngineHost.Trigger(Player, Find("EnergyPoint_" + i));
			Step();
		}
		EngineHost.Trigger(Player, Find("ActivePortal"));
	}

	/// <summary>Picks a colour with its key (Q blue, E red), fires and returns the shot.</summary>
	public static GameObject Shoot (string key) {
		EngineHost.Press(key);
		Step(15);
		EngineHost.Press("F");
		Step(2);
		GameObject[] shots = GameObject.FindGameObjectsWithTag("Portador");
		return shots[shots.Length - 1];
	}

	/// <summary>Delivers the shot's hit on the wall; the normal is the way it travels.</summary>
	public static void Hit (GameObject shot, Vector3 normal, string wall = "Wall") {
		EngineHost.Collide(Find(wall), shot, normal);
		Step();
	}

	public static void Near (float expected, float actual, float tolerance = 0.01f) {
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}
}

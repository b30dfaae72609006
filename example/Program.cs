// The start: runs the game from its title screen through the real scripts, doing the engine
// player's part, and prints one line a step of what the player would see.
using System;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Returns 0 only when no script callback threw during the run (EngineHost.Errors), else 1, so
	/// a driver can use the exit code as a pass or fail.
	/// </summary>
	public static int Main () {
		Layouts.Register();
		EngineHost.Load("Index");
		// 120 frames of 1/60 s each, which is two seconds of Time.time while timeScale stays 1.
		EngineHost.Step(120);
		Say("title screen, fade " + GameObject.Find("Fade").GetComponent<dfPanel>().Opacity.ToString("0.00") + " after 2 s; click start");
		// SendMessage reaches the button's behaviours only while its object is active. A LoadLevel
		// that the click asks for takes effect at the end of a stepped frame, so the Step(2) after
		// it is needed before the next scene can be read.
		GameObject.Find("Start_B").SendMessage("OnClick");
		EngineHost.Step(2);
		for (int i = 1; i <= 3; i++) Say(Board(i));
		Say("click level 1");
		GameObject.Find("Lvl_1").SendMessage("OnClick");
		EngineHost.Step(2);
		Say("timer " + Text("Timer") + ", blue portals " + Text("MaxAzulC_1") + ", red portals " + Text("MaxRojoC_1"));

		GameObject player = GameObject.Find("Player");
		EngineHost.SetAxis("Horizontal", 1);
		// The axis keeps its value until set again, so it reads 1 in each of these 60 frames and
		// has to be put back to 0 by hand.
		EngineHost.Step(60);
		EngineHost.SetAxis("Horizontal", 0);
		Say("held right for 1 s: player at x " + player.transform.position.x.ToString("0.0") + ", timer " + Text("Timer"));
		// The press reads as down only in the first of the two frames that follow.
		EngineHost.Press("F");
		EngineHost.Step(2);
		// The wall gets a contact normal of +x and the first live object tagged Portador gets -x;
		// nothing is delivered if either collider is disabled.
		EngineHost.Collide(GameObject.Find("Wall"), GameObject.FindGameObjectWithTag("Portador"), Vector3.right);
		EngineHost.Step(2);
		Say("blue shot hit the wall: " + GameObject.FindGameObjectsWithTag("PortalObj").Length + " portal, blue portals " + Text("MaxAzulC_1"));
		foreach (GameObject point in GameObject.FindGameObjectsWithTag("EnergyPoint")) {
			EngineHost.Trigger(player, point);
			EngineHost.Step(1);
		}
		// Find sees only objects active in the hierarchy, so the exit reads open exactly while
		// ActivePortal is active.
		Say("energy points " + string.Join(" ", Enumerable.Range(1, 5).Select(i => GameObject.Find("Point_" + i).GetComponent<dfLabel>().BackgroundColor == Color.green ? "green" : "off"))
			+ ", exit " + (GameObject.Find("ActivePortal") ? "open" : "closed"));
		EngineHost.Trigger(player, GameObject.Find("ActivePortal"));
		ControlGlobal control = GameObject.Find("ControlGlobal").GetComponent<ControlGlobal>();
		// Waits at most 600 frames, ten seconds of game time, for the control to set FinTotalTIme.
		for (int i = 0; i < 600 && !control.FinTotalTIme; i++) EngineHost.Step(1);
		Say("level done: time " + Text("TextInFinal") + ", portals used " + Text("TPBLUE") + " blue, " + Text("TPRED") + " red; choose level select");
		GameObject.Find("Boton_9").SendMessage("OnClick");
		EngineHost.Step(2);
		for (int i = 1; i <= 3; i++) Say(Board(i));
		return EngineHost.Errors.Count == 0 ? 0 : 1;
	}

	static void Say (string line) {
		Console.WriteLine("[" + Application.loadedLevelName + "] " + line);
	}

	static string Text (string name) {
		return GameObject.Find(name).GetComponent<dfTextbox>().Text;
	}

	static string Board (int level) {
		// The block counts as locking the level only while it is active, because Find skips
		// inactive objects.
		if (GameObject.Find("BlockLVL_" + level)) return "level " + level + ": locked";
		return "level " + level + ": " + Text("TexPortalAzul_" + level) + " blue, " + Text("TexPortalRojo_" + level) + " red, " + Text("Tiempos_" + level);
	}
}

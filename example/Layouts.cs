// The host's part of the example: the scene layouts the scripts look up, registered under the
// names they load, and the assets they load from Resources. Blank placeholders, no art: only the
// objects, names, tags, layers, components and inspector values that the scripts use.
using System;
using UnityEngine;

public static class Layouts {

	public static void Register () {
		EngineHost.Register("Index", Index);
		EngineHost.Register("SelectLvl", SelectLvl);
		for (int i = 1; i <= 20; i++) {
			int n = i;
			EngineHost.Register("Nivel_" + n, () => Nivel(n));
		}
		Assets();
	}

	/// <summary>An object placed at its parent's pose.</summary>
	public static GameObject Obj (string name, Transform parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = Vector3.zero;
		g.transform.localRotation = Quaternion.identity;
		return g;
	}

	public static T Obj<T> (string name, Transform parent = null, string tag = "Untagged") where T : Component, new() {
		return Obj(name, parent, tag).AddComponent<T>();
	}

	/// <summary>Title screen, the first scene.</summary>
	public static void Index () {
		Obj<dfPanel>("Fade").gameObject.AddComponent<ControlIndex>();
		Obj<ClickIndex>("Start_B");
		Obj<MoveIndex>("Decoration").transform.position = new Vector3(-15, 0, 0);
	}

	/// <summary>Level board: levels 1-10 on the first table, 11-20 on the second.</summary>
	public static void SelectLvl () {
		Obj<ClickLvl>("Left_B").Tipo = 1;
		Obj<ClickLvl>("Right_B").Tipo = 2;
		Obj<ControlLvl>("ControlGlobal").TotalLevels = 20;
		Obj<dfPanel>("Fade");
		Transform[] tables = { Obj<dfPanel>("TableLvl_1").transform, Obj<dfPanel>("TableLvl_2").transform };
		for (int i = 1; i <= 20; i++) {
			Transform table = tables[(i - 1) / 10];
			Obj<LvlClick>("Lvl_" + i, table).Nivel = i;
			Obj("BlockLVL_" + i, table);
			Obj<dfTextbox>("TexPortalAzul_" + i, table);
			Obj<dfTextbox>("TexPortalRojo_" + i, table);
			Obj<dfTextbox>("Tiempos_" + i, table);
		}
	}

	/// <summary>One layout for every level: the player left of a wall block, five energy points and the exit.</summary>
	public static void Nivel (int n) {
		ControlGlobal control = Obj<ControlGlobal>("ControlGlobal");
		control.TipoLvl = n;
		control.Timer = Obj<dfTextbox>("Timer").gameObject;
		control.GUIFade = Obj<dfPanel>("Fade").gameObject;

		GameObject player = Obj("Player", null, "Player");
		player.layer = 14;
		player.transform.position = new Vector3(0, 0, 0.1f);
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<Animator>();
		// The spine aims the weapons: at z -90 their up, the shots' way, points right.
		Transform spine = Obj("Spine", player.transform).transform;
		spine.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
		player.AddComponent<MiPlayer>().Spine = spine;
		Transform weapon = Obj("Weapon_1", spine).transform;
		Obj("SalidaBala_0", weapon).transform.localPosition = Vector3.up;
		Obj("SalidaBala_1", Obj("Weapon_2", spine).transform).transform.localPosition = Vector3.up;
		Obj("PortalArmaAzul", weapon);
		Obj("PortalArmaRojo", weapon);

		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 2, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<FollowCam2D>();

		foreach (string s in new[] { "PanelEnd", "FadeP", "Paused" }) Obj<dfPanel>(s).Opacity = 0;
		foreach (string s in new[] { "TextInFinal", "TPBLUE", "TPRED", "MaxAzulC_" + n, "MaxRojoC_" + n }) Obj<dfTextbox>(s);
		Obj<dfTextureSprite>("TexturePortalAzul_" + n);
		Obj<dfTextureSprite>("TexturePortalRojo_" + n);
		for (int i = 1; i <= 5; i++) Obj<dfLabel>("Point_" + i);
		for (int i = 1; i <= 11; i++) Obj<ClickEvent>("Boton_" + i).TipoBoton = i;

		Obj<Collider>("ActivePortal", null, "PortalSalida").transform.position = new Vector3(20, 0, 0);
		for (int i = 1; i <= 5; i++) Obj<Collider>("EnergyPoint_" + i, null, "EnergyPoint").transform.position = new Vector3(2 * i, 1, 0);
		// A block turned 90 on x, so its local forward is world down: a shot falling on it hits its top.
		GameObject wall = Obj<Collider>("Wall").gameObject;
		wall.transform.position = new Vector3(12, 0, 0);
		wall.transform.eulerAngles = new Vector3(90, 0, 0);
		wall.AddComponent<Directions>();
		if (n >= 19) {
			Obj("Light_1");
			Obj("Light_2");
		}
	}

	static void Assets () {
		foreach (string colour in new[] { "PortalAzul", "PortalRojo", "PortalAmarillo" })
			EngineHost.Asset("Prefab/Portal/" + colour, () => {
				GameObject root = Obj(colour);
				Obj<Collider>("PortalObj", root.transform, "PortalObj").gameObject.AddComponent<Teleport>();
				Obj("MiPortal", root.transform, "MiPortal");
				return root;
			});
		for (int i = 1; i <= 4; i++) {
			int k = i;
			EngineHost.Asset("Prefab/Balas/Balas" + k, () => {
				GameObject shot = Obj<Rigidbody>("Balas" + k, null, k <= 2 ? "Portador" : "Untagged").gameObject;
				shot.AddComponent<Collider>();
				shot.AddComponent<OpenPortal>().TipoExplo = Math.Min(k - 1, 2);
				if (k == 4) shot.AddComponent<BalaControl>();
				return shot;
			});
		}
		foreach (string s in new[] { "BalaChoca_Azul", "BalaChoca_Rojo", "BalaChoca_Amar" }) EngineHost.Asset("Prefab/Balas/" + s, () => Obj(s));
		EngineHost.Asset("Sound/Fondo", () => new AudioClip { name = "Fondo" });
	}
}

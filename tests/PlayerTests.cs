/*
 * Plays levels through the player's inputs and checks how it moves, jumps, fires, aims, pauses and
 * rides a platform. Run holds the horizontal axis for 60 frames and measures the distance covered
 * on x, so speeds come out in units per second; each test starts from Game.Level so that the board
 * has seeded the prefs.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PlayerTests {

	/// <summary>Holds the axis for one second and returns how far the player went on x.</summary>
	static float Run (float axis) {
		EngineHost.SetAxis("Horizontal", axis);
		float x = Player.transform.position.x;
		Step(60);
		// Every run keeps the player on the z plane at 0.1.
		Near(0.1f, Player.transform.position.z);
		return Player.transform.position.x - x;
	}

	[Fact]
	public void RunsAtFiveUnitsASecondOutsideTheDeadZone () {
		Level(1);
		// An axis of 0.2 gives the full 5 units a second, while 0.19 falls in the dead zone and
		// the player does not move.
		Near(5, Run(0.2f));
		// Running right turns the player to 90 about y, and running left to 270.
		Near(90, Player.transform.eulerAngles.y);
		Near(-5, Run(-0.2f));
		Near(270, Player.transform.eulerAngles.y);
		Near(0, Run(0.19f));
		// Tilt is ignored on the default platform, so an axis of 0 stays still; on Android the
		// tilt of x 1 drives the run and the axis of -1 is ignored.
		EngineHost.SetAcceleration(new Vector3(1, 0, 0));
		Near(0, Run(0));
		Application.platform = RuntimePlatform.Android;
		Near(5, Run(-1));
	}

	[Fact]
	public void SideTriggersLocksDeathAndTheExitStopTheRun () {
		Level(1);
		GameObject left = Layouts.Obj<Collider>("Left", null, "Left").gameObject;
		EngineHost.Trigger(Player, left);
		// While inside the Left trigger, running toward positive x is stopped, but running the
		// other way is not.
		Near(0, Run(1));
		Near(-5, Run(-1));
		EngineHost.Trigger(Player, left, "Exit");
		// After leaving the trigger the run covers about 4 units, not the full 5.
		Near(4, Run(1), 0.1f);
		Hero.CanMovePlayer = false;
		Hero.MovePlayerTime = 0.5f;
		// With movement off for 0.5 s, about half of the second is lost and the run covers 2.5.
		Near(2.5f, Run(1), 0.1f);
		Finish();
		// Once the exit is reached, and once the player is dead, the axis no longer moves it.
		Near(0, Run(1));
		Level(1);
		Hero.MuertoPorLaser();
		Near(0, Run(1));
	}

	[Fact]
	public void JumpsFromEachInputThenWaits () {
		Level(1);
		Rigidbody body = Player.GetComponent<Rigidbody>();
		// The jump key, an On_ButtonDown message and the Boton_4 button are tried in turn.
		foreach (System.Action jump in new System.Action[] { () => EngineHost.Press("Jump"), () => Player.SendMessage("On_ButtonDown", "Jump"), () => Click("Boton_4") }) {
			body.velocity = Vector3.zero;
			jump();
			Step();
			Assert.Equal(new Vector3(3, 6, 0), body.velocity);
			jump();
			Step();
			// A second jump before landing changes nothing; the collision with the wall's up
			// normal lands the player for the next input.
			Assert.Equal(new Vector3(3, 6, 0), body.velocity);
			EngineHost.Collide(Player, Find("Wall"), Vector3.up);
		}
		body.velocity = Vector3.zero;
		Click("Boton_4");
		// 78 frames after a jump, a click jumps again without landing.
		Step(77);
		Click("Boton_4");
		Step();
		Assert.Equal(new Vector3(3, 6, 0), body.velocity);
		Step(2);
		Click("Boton_4");
		// Two frames later the click itself adds another (3, 6, 0), before any frame runs.
		Assert.Equal(new Vector3(6, 12, 0), body.velocity);
	}

	[Fact]
	public void KeysAndButtonsPickWeaponsAndFireTheirShots () {
		Level(6);
		GameObject shot = Shoot("E");
		// E selects the red weapon: TipoPortal 1, and the blue weapon object is gone.
		Assert.Equal(1, Control.TipoPortal);
		Assert.Null(Find("PortalArmaAzul"));
		Assert.Equal("Balas2(Clone)", shot.name);
		Assert.Equal(new Vector3(800f / 60, 0, 0), shot.GetComponent<Rigidbody>().velocity);
		Click("Boton_5");
		Step();
		// Firing while a shot is in flight adds no second shot.
		Assert.Single(GameObject.FindGameObjectsWithTag("Portador"));
		Step(120);
		// An unspent shot is gone after 120 frames.
		Assert.Null(Find("Balas2(Clone)"));
		Click("Boton_1");
		Step(12);
		Click("Boton_5");
		Step();
		Assert.NotNull(Find("Balas1(Clone)"));
		Assert.Null(Find("PortalArmaRojo"));
		Assert.Equal(0, Control.TipoPortal);
		foreach (System.Action pick in new System.Action[] { () => EngineHost.Press("R"), () => Click("Boton_3") }) {
			Level(1);
			pick();
			Step(2);
			// R and the Boton_3 button both select the weapon whose shot is Balas4, and its shot
			// also moves along z.
			Assert.Null(Find("Weapon_1"));
			EngineHost.Press("F");
			Step(2);
			Rigidbody fired = Find("Balas4(Clone)").GetComponent<Rigidbody>();
			Assert.Equal(new Vector3(2500f / 60, 0, 50f / 60), fired.velocity);
		}
		Find("SalidaBala_1").transform.localPosition = Vector3.zero;
		Step(15);
		Click("Boton_1");
		// The click fires at once, without waiting for a frame.
		Click("Boton_5");
		Assert.Equal(Find("SalidaBala_0").transform.position, Find("Balas1(Clone)").transform.position);
		Level(1);
		Hit(Shoot("Q"), Vector3.right);
		Step(15);
		EngineHost.Press("F");
		Step();
		// With a blue portal already open, a fired blue shot is no longer in flight by the next
		// frame.
		Assert.Null(GameObject.FindGameObjectWithTag("Portador"));
	}

	[Fact]
	public void SwipeAimsTheSpineWithinItsLimits () {
		Level(1);
		Step(80);
		Transform spine = Find("Spine").transform;
		Vector3 hero = Camera.main.WorldToScreenPoint(Player.transform.position);
		// Each swipe gives a target point on screen relative to the player: right aims at 270, up
		// is held at 330 and down at 200.
		foreach (var (at, z) in new[] { (new Vector3(100, 0, 0), 270f), (new Vector3(0, 100, 0), 330f), (new Vector3(0, -100, 0), 200f) }) {
			Player.SendMessage("On_Swipe", new Gesture { position = hero + at });
			Step();
			Near(z, spine.eulerAngles.z);
			// The player's screen point is read again after each swipe, since the player may have
			// moved.
			hero = Camera.main.WorldToScreenPoint(Player.transform.position);
		}
		Run(-1);
		Player.SendMessage("On_Swipe", new Gesture { position = Camera.main.WorldToScreenPoint(Player.transform.position) + new Vector3(100, 0, 0) });
		Step();
		// Facing left, a swipe to the right gives the spine 180 about y with the same 270 about z.
		Assert.Equal(new Vector3(0, 180, 270), spine.eulerAngles);
		Player.SendMessage("On_SwipeEnd", new Gesture());
		Player.SendMessage("On_Swipe", new Gesture { position = hero });
		Player.SendMessage("On_SwipeEnd", new Gesture());
		Step();
		// A swipe sent between two On_SwipeEnd messages leaves the aim as it was.
		Assert.Equal(new Vector3(0, 180, 270), spine.eulerAngles);
	}

	[Fact]
	public void PanelPausesResumesAndChangesLevel () {
		Level(1);
		Click("Boton_6");
		// Pausing shows both panels, stops time and pauses the music; the timer does not move over
		// 60 frames.
		Assert.Equal(new[] { 1f, 1f, 0f }, new[] { Get<dfPanel>("FadeP").Opacity, Get<dfPanel>("Paused").Opacity, Time.timeScale });
		Assert.False(Get<AudioSource>("Main Camera").isPlaying);
		string timer = Text("Timer");
		Step(60);
		Assert.Equal(timer, Text("Timer"));
		Click("Boton_7");
		Assert.Equal(new[] { 0f, 0f, 1f }, new[] { Get<dfPanel>("FadeP").Opacity, Get<dfPanel>("Paused").Opacity, Time.timeScale });
		Assert.True(Get<AudioSource>("Main Camera").isPlaying);
		// Boton_8 restarts the level, Boton_11 goes to level 2 and Boton_9 to the board; each is
		// pressed while paused and leaves time running again.
		foreach (var (button, scene) in new[] { ("Boton_8", "Nivel_1"), ("Boton_11", "Nivel_2"), ("Boton_9", "SelectLvl") }) {
			GameObject first = Player;
			Click("Boton_6");
			Click(button);
			Step();
			Assert.False(first);
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
			// A level needs one more frame after its load before the next round.
			if (scene != "SelectLvl") Step();
		}
		Level(1);
		Click("Boton_10");
		Assert.True(EngineHost.QuitRequested);
		// A dead player cannot pause: Boton_6 leaves time running.
		Hero.MuertoPorLaser();
		Click("Boton_6");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayerRidesAPlatform () {
		Level(1);
		GameObject platform = Layouts.Obj<Collider>("Platform", null, "Plataforma").gameObject;
		EngineHost.Trigger(Player, platform);
		Assert.Same(platform.transform, Player.transform.parent);
		EngineHost.Trigger(Player, platform, "Exit");
		Assert.Null(Player.transform.parent);
	}
}

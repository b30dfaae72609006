/*
 * Builds small scenes of single scripts with Layouts.Obj and steps them frame by frame: a box and
 * platforms, blinking and moving lasers, a fan, a gate, the follow camera, character movement and
 * prefab swapping. Each scene is registered and loaded by Game.Scene, so its objects start as a
 * loaded level's would; objects made afterwards join the running scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using static Layouts;

public class ObjectTests {

	[Fact]
	public void BoxStaysOnTheFloorAndRidesPlatforms () {
		GameObject box = null, platform = null;
		Scene(() => {
			box = Obj<BoxMove>("Box").gameObject;
			box.AddComponent<Collider>();
			platform = Obj<Collider>("Platform", null, "Plataforma").gameObject;
		});
		box.transform.position = new Vector3(1, 2, 3);
		Step();
		// One frame pins the box to z 0 and leaves x and y as they were.
		Assert.Equal(new Vector3(1, 2, 0), box.transform.position);
		// Entering a Plataforma-tagged trigger makes the box a child of the platform, and leaving
		// it clears the parent.
		EngineHost.Trigger(box, platform);
		Assert.Same(platform.transform, box.transform.parent);
		EngineHost.Trigger(box, platform, "Exit");
		Assert.Null(box.transform.parent);
	}

	[Fact]
	public void PlatformWaitsForThePlayer () {
		GameObject platform = null, player = null, other = null;
		Scene(() => {
			platform = Obj<Collider>("Platform").gameObject;
			iMove mover = platform.AddComponent<iMove>();
			mover.waypoints.Add(Obj("Stop").transform);
			mover.waypoints[0].position = new Vector3(6, 0, 0);
			mover.speed = 3;
			platform.AddComponent<ActivePlataform>();
			player = Obj<Collider>("Player", null, "Player").gameObject;
			other = Obj<Collider>("Other").gameObject;
		});
		Step(30);
		// A touch from an object that is not tagged Player leaves the platform at rest.
		EngineHost.Trigger(other, platform);
		Step(30);
		Assert.Equal(Vector3.zero, platform.transform.position);
		EngineHost.Trigger(player, platform);
		Assert.False(platform.collider.enabled);
		Step(60);
		// At speed 3 for one second the platform has covered 3 of the 6 units to its stop.
		Assert.Equal(new Vector3(3, 0, 0), platform.transform.position);
	}

	/// <summary>Six beams and a Cube collider under a group; false where any is off.</summary>
	static System.Func<bool> Beams (GameObject group, string second = "TheLaser") {
		// Even indices get TheLaser and odd ones get the second name, three of each, with the Cube
		// seventh.
		GameObject[] parts = Enumerable.Range(0, 6).Select(i => Obj(i % 2 == 0 ? "TheLaser" : second, group.transform)).Append(Obj("Cube", group.transform)).ToArray();
		return () => parts.All(p => p.active);
	}

	static void Blinks (System.Func<bool> on) {
		// The checkpoints fall at frames 295, 305, 415, 425, 595 and 605: on, off, still off, on
		// again, still on, off.
		foreach (var (frames, shown) in new[] { (295, true), (10, false), (110, false), (10, true), (170, true), (10, false) }) {
			Step(frames);
			Assert.Equal(shown, on());
		}
	}

	[Fact]
	public void LaserGroupBlinks () {
		System.Func<bool> on = null;
		Scene(() => on = Beams(Obj<ControlLaser>("Group").gameObject));
		Blinks(on);
	}

	[Fact]
	public void MovingHazardsTurnAtTheirBounds () {
		// Each case gives the move type, the turn applied before it, and which axis (0 x, 1 y, 2
		// z) should sweep from -1 to 1.
		foreach (var (type, turn, axis) in new[] { (0, 0f, 0), (1, 90f, 2), (2, -90f, 1), (3, 90f, 2), (4, 90f, 1), (6, -90f, 2) }) {
			LaserMoves hazard = null;
			Scene(() => {
				hazard = Obj<LaserMoves>("Hazard");
				// Types 2 and 4 are turned about z, the other turned types about x, and type 0 not
				// at all.
				hazard.transform.eulerAngles = type == 0 ? Vector3.zero : type == 2 || type == 4 ? new Vector3(0, 0, turn) : new Vector3(turn, 0, 0);
				hazard.TipoMove = type;
				hazard.MoveTo = 1;
				hazard.PublicSpeed = 5;
				hazard.MinX = hazard.MinY = hazard.MinZ = -1;
				hazard.MaxX = hazard.MaxY = hazard.MaxZ = 1;
			});
			float[] seen = Enumerable.Range(0, 600).Select(i => { Step(); Vector3 p = hazard.transform.position; return new[] { p.x, p.y, p.z }[axis]; }).ToArray();
			Near(-1, seen.Min(), 0.05f);
			Near(1, seen.Max(), 0.05f);
			// The speed, starting at 5, ends between 3 and 9.
			Assert.InRange(hazard.PublicSpeed, 3, 9);
		}
		LaserMoves still = null;
		System.Func<bool> on = null;
		Scene(() => {
			still = Obj<LaserMoves>("Still");
			// Type 5 stays put and blinks its beams on the same schedule, with TheLaserM as the
			// second name.
			still.TipoMove = 5;
			still.Activar = true;
			on = Beams(still.gameObject, "TheLaserM");
		});
		Blinks(on);
		Assert.Equal(Vector3.zero, still.transform.position);
	}

	[Fact]
	public void PatrolOnZTurnsAtItsBounds () {
		MoveLaser laser = null;
		Scene(() => (laser = Obj<MoveLaser>("Laser")).transform.eulerAngles = new Vector3(0, -90, 0));
		float[] z = Enumerable.Range(0, 900).Select(i => { Step(); return laser.transform.position.z; }).ToArray();
		// Turned -90 about y, the laser patrols z between -1.8 and 2.5.
		Near(-1.8f, z.Min(), 0.05f);
		Near(2.5f, z.Max(), 0.05f);
	}

	[Fact]
	public void FanSpinsItsBladeAboutItsOwnAxis () {
		Transform fan = null, blade = null;
		Scene(() => {
			fan = Obj("Fan").transform;
			fan.eulerAngles = new Vector3(0, 90, 0);
			blade = Obj("Blade", fan).transform;
			blade.localRotation = Quaternion.Euler(new Vector3(0, 0, 30));
			FanControl control = fan.gameObject.AddComponent<FanControl>();
			control.speed = 90;
			control.particleSystemPrefab = Obj("Particles");
		});
		Step(60);
		// The blade's up moves from (0, 0.866, 0.5) to (-0.866, 0, 0.5), a quarter turn about the
		// world z axis in 60 frames at speed 90.
		Assert.Equal(new Vector3(-0.8660254f, 0, 0.5f), blade.up);
		Transform particles = Find("Particles(Clone)").transform;
		Assert.Same(fan, particles.parent);
		// The particles become a child of the fan at its position, with the blade's starting local
		// turn of 30 about z.
		Assert.Equal(new Vector3(0, 0, 30), particles.localRotation.eulerAngles);
		Assert.Equal(fan.position, particles.position);
	}

	[Fact]
	public void GateOpensAndCloses () {
		GameObject gate = null, trigger = null;
		Scene(() => {
			gate = Obj<GateControl>("Gate").gameObject;
			trigger = Obj<Collider>("Trigger").gameObject;
			trigger.AddComponent<GateTrigger>().gate = gate.GetComponent<GateControl>();
		});
		GameObject box = Obj<Collider>("Box").gameObject;
		EngineHost.Trigger(box, trigger);
		// The gate cannot be found while something is inside the trigger, and comes back when it
		// leaves.
		Assert.Null(Find("Gate"));
		EngineHost.Trigger(box, trigger, "Exit");
		Assert.NotNull(Find("Gate"));
	}

	[Fact]
	public void CameraFollowsThePlayer () {
		FollowCam2D cam = null;
		Scene(() => {
			cam = Obj<FollowCam2D>("Camera");
			Obj("Player", null, "Player").transform.position = new Vector3(4, 0, 0);
		});
		Step();
		// One frame after the player appears at x 4, the camera stands at (1, 0.5, -2.5).
		Assert.Equal(new Vector3(1, 0.5f, -2.5f), cam.transform.position);
		EngineHost.Hold(KeyCode.LeftControl, true);
		Step(200);
		// Holding LeftControl for 200 frames brings the camera over the player at z -50.
		Assert.Equal(new Vector3(4, 2, -50), cam.transform.position);
		Object.Destroy(Find("Player"));
		Step();
		Obj("Player", null, "Player");
		Step(200);
		// A new object tagged Player is followed again after the old one is destroyed.
		Assert.Equal(new Vector3(0, 2, -50), cam.transform.position);
		cam.SetTarget(Obj("Other").transform);
		EngineHost.Hold(KeyCode.LeftControl, false);
		Step(200);
		// With the target set to another object at the origin and LeftControl released, the camera
		// settles at z -10.
		Assert.Equal(new Vector3(0, 2, -10), cam.transform.position);
	}

	[Fact]
	public void CharacterMovesWithTheAxes () {
		Transform body = null;
		Scene(() => {
			body = Obj<CharacterController>("Body").transform;
			body.gameObject.AddComponent<MovementScript>();
		});
		EngineHost.SetAxis("Horizontal", 1);
		EngineHost.SetAxis("Vertical", -0.5f);
		Step(60);
		// Axes of 1 and -0.5 for one second move the body 10 on x and -5 on z.
		Assert.Equal(new Vector3(10, 0, -5), body.position);
	}

	[Fact]
	public void NamedChildrenAreSwappedForPrefabs () {
		GameObject root = null, prefab = null;
		Scene(() => {
			root = Obj("Root");
			foreach (string name in new[] { "A", "B", "A" }) Obj(name, root.transform).transform.localPosition = new Vector3(2, 0, 0);
			root.transform.position = new Vector3(1, 0, 0);
			prefab = Obj("Prefab");
			// B has no prefab and C names no child, so only A can be swapped.
			root.AddComponent<ReplaceSubMeshWithPrefab>().replacements = new[] { "A", "B", "C" }.Select(n => new PrefabReplacement { childName = n, prefab = n == "B" ? null : prefab }).ToArray();
		});
		Step();
		// Only the first A is swapped: the copy is placed last, after B and the second A, which
		// are kept.
		Assert.Equal(new[] { "B", "A", "Prefab(Clone)" }, root.transform.Cast<Transform>().Select(t => t.name));
		// The copy takes the replaced child's world position, root 1 plus local 2.
		Assert.Equal(new Vector3(3, 0, 0), root.transform.GetChild(2).position);
		root.SendMessage("Reset");
		// Reset rebuilds the list from the names of the current children.
		Assert.Equal(new[] { "B", "A", "Prefab(Clone)" }, root.GetComponent<ReplaceSubMeshWithPrefab>().replacements.Select(r => r.childName));
	}
}

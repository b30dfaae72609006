/*
 * Opens portals by firing shots at walls and checks where the ends sit, how they pair and what
 * they carry across. Ends returns the objects tagged PortalObj through their Teleport component,
 * with blue first where these tests rely on order; Portal checks an end's face type, its place two
 * levels under Wall, its position and its turn about z. Two ends pair only after a frame, so the
 * tests step once after opening the second end before they walk through it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PortalTests {

	static Teleport[] Ends () {
		return GameObject.FindGameObjectsWithTag("PortalObj").Select(g => g.GetComponent<Teleport>()).ToArray();
	}

	static void Portal (Teleport end, int face, float x, float y, float z) {
		Assert.Equal(face, end.TipoTeleport);
		Assert.Same(Find("Wall").transform, end.transform.parent.parent);
		Assert.Equal(new Vector3(x, y, 0), end.transform.position);
		Near(z, end.transform.eulerAngles.z);
	}

	[Fact]
	public void ShotsOpenPortalsOnWallFaces () {
		Level(1);
		// A hit on a face whose normal points along z opens no portal.
		Hit(Shoot("Q"), Vector3.forward);
		Assert.Empty(Ends());
		Hit(Shoot("Q"), Vector3.right);
		// A hit with the normal along x opens a face-1 end at (10.75, -0.75), unturned.
		Portal(Ends()[0], 1, 10.75f, -0.75f, 0);
		// Level 1 allows one blue portal, so the count drops to 0 and the total becomes 1.
		Assert.Equal(new[] { "0", "1" }, new[] { Text("MaxAzulC_1"), Control.TotalPortalBlue.ToString() });
		// With no blue portal left, its board sprite turns black.
		Assert.Equal(Color.black, Get<dfTextureSprite>("TexturePortalAzul_1").Color);
		Level(6);
		Hit(Shoot("E"), Vector3.left);
		Portal(Ends()[0], 2, 13.25f, -0.75f, 180);
		Assert.Equal(1, Ends()[0].ColorTeleport);
		Hit(Shoot("E"), -Vector3.up);
		// A second red shot moves the red end: there is still a single end, now on the underside
		// (face 3), turned 270.
		Portal(Ends().Single(), 3, 12, -0.4f, 270);
		Hit(Shoot("E"), Vector3.left);
		Hit(Shoot("Q"), Vector3.up);
		// A blue shot on the top face opens a face-4 end turned 90, at (12, -2.05).
		Portal(Ends().Last(), 4, 12, -2.05f, 90);
		Assert.Equal(new[] { "7", "9", "3", "1" }, new[] { Text("MaxRojoC_6"), Text("MaxAzulC_6"), Control.TotalPortalRed + "", Control.TotalPortalBlue + "" });
		GameObject shot = Shoot("Q");
		Hit(shot, Vector3.up);
		Assert.False(shot);
		// A further blue shot on the same top face is used up and leaves the two ends as they
		// were.
		Assert.Equal(2, Ends().Length);
		GameObject first = Shoot("Q"), second = Shoot("Q");
		Hit(first, Vector3.right);
		Hit(second, -Vector3.up);
		// Of two blue shots in flight, only the first hit opens a portal: the ends are that blue
		// one on face 1 and the red one on face 2.
		Assert.Equal(new[] { 1, 2 }, Ends().Select(e => e.TipoTeleport).OrderBy(t => t));
	}

	[Fact]
	public void PairedPortalsCarryLayer14ObjectsOut () {
		Level(6);
		Hit(Shoot("Q"), Vector3.right);
		Rigidbody body = Player.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, -5, 0);
		EngineHost.Trigger(Player, Ends()[0].gameObject);
		// An end with no partner leaves the player where it stands.
		Assert.Equal(new Vector3(0, 0, 0.1f), Player.transform.position);
		Hit(Shoot("E"), -Vector3.up);
		Step();
		Teleport blue = Ends()[0], red = Ends()[1];
		Assert.Same(red.gameObject, blue.GOtherEnd);
		EngineHost.Trigger(Player, blue.gameObject);
		// Entering the blue end puts the player half a unit out along the red end's up, and its
		// speed of 5 now points that way.
		Assert.Equal(red.transform.position + red.transform.up * 0.5f, Player.transform.position);
		Assert.Equal(red.transform.up * 5, body.velocity);
		// The crossing blocks movement and sets CanJump to 1.3.
		Assert.Equal(1.3f, Hero.CanJump);
		Assert.False(Hero.CanMovePlayer);
		EngineHost.Trigger(Player, red.gameObject);
		// Touching the exit end at once does not send the player back.
		Assert.Equal(red.transform.position + red.transform.up * 0.5f, Player.transform.position);
		Step(13);
		EngineHost.Trigger(Player, red.gameObject);
		// After 13 frames the red end sends the player back beside the blue end, facing 270.
		Assert.Equal(blue.transform.position + new Vector3(-0.75f, -0.5f, 0), Player.transform.position);
		Near(270, Player.transform.eulerAngles.y);
		Step(13);
		GameObject box = Layouts.Obj<Collider>("Box").gameObject;
		box.AddComponent<Rigidbody>();
		EngineHost.Trigger(box, blue.gameObject);
		// A box with a Rigidbody but not on layer 14 is not carried.
		Assert.Equal(Vector3.zero, box.transform.position);
	}

	[Fact]
	public void CrossingX300OrADimensionPortalTurnsTheCamera () {
		Level(19);
		GameObject far = Layouts.Obj<Collider>("Wall2").gameObject;
		// The far wall stands at x 400, on the far side of x 300 from the level's wall.
		far.transform.position = new Vector3(400, 0, 0);
		far.AddComponent<Directions>();
		Hit(Shoot("Q"), Vector3.right);
		Hit(Shoot("E"), Vector3.left, "Wall2");
		Step();
		Transform cam = Find("Main Camera").transform;
		EngineHost.Trigger(Player, Ends()[0].gameObject);
		// Crossing to the far end turns the camera to 180, and crossing back returns it to 0.
		Near(180, cam.eulerAngles.z);
		Step(13);
		EngineHost.Trigger(Player, Ends()[1].gameObject);
		Near(0, cam.eulerAngles.z);
		Step(13);
		// With DimenOn set, a crossing turns the camera and sets the movement lock to 0.6 s.
		foreach (Teleport end in Ends()) end.DimenOn = 1;
		EngineHost.Trigger(Player, Ends()[0].gameObject);
		Near(180, cam.eulerAngles.z);
		Assert.Equal(Ends()[1].transform.position + new Vector3(1.25f, -0.5f, 0), Player.transform.position);
		Assert.Equal(0.6f, Hero.MovePlayerTime);
	}

	[Fact]
	public void PortalsPairByColourPreference () {
		Level(1);
		Teleport[] ends = new int[] { 0, 1, 2, 3 }.Select(c => {
			Teleport end = ((GameObject)Object.Instantiate(Resources.Load("Prefab/Portal/PortalAzul"))).GetComponentsInChildren<Teleport>()[0];
			end.ColorTeleport = c;
			return end;
		}).ToArray();
		Step();
		// After one frame, colour 0 goes to 1, 1 to 2 and 2 to 0, and colour 3 has no partner.
		Assert.Equal(new[] { ends[1], ends[2], ends[0], null }, ends.Select(e => e.GOtherEnd ? e.GOtherEnd.GetComponent<Teleport>() : null));
		Object.Destroy(ends[2].transform.parent.gameObject);
		Step(2);
		// Once the colour-2 end is destroyed, the colour-1 end pairs with colour 0.
		Assert.Same(ends[0].gameObject, ends[1].GOtherEnd);
	}

	[Fact]
	public void PairedEndsMoveLayer14ObjectsAcross () {
		PortalTeleport a = null, b = null;
		GameObject box = null, cube = null;
		Scene(() => {
			a = Layouts.Obj<PortalTeleport>("A");
			b = Layouts.Obj<PortalTeleport>("B");
			b.transform.position = new Vector3(10, 0, 0);
			b.transform.eulerAngles = new Vector3(0, 0, -90);
			a.OtherEnd = b.transform;
			b.OtherEnd = a.transform;
			box = Layouts.Obj<Rigidbody>("Box").gameObject;
			cube = Layouts.Obj<Collider>("Cube").gameObject;
			foreach (GameObject g in new[] { a.gameObject, b.gameObject, box, cube }) g.AddComponent<Collider>();
		});
		box.layer = cube.layer = 14;
		box.transform.position = new Vector3(0, 0.5f, 0);
		// The cube lies turned -90 about x, so its forward points along y before it crosses.
		cube.transform.eulerAngles = new Vector3(-90, 0, 0);
		box.rigidbody.velocity = new Vector3(0, -3, 0);
		EngineHost.Trigger(box, a.gameObject);
		Step();
		// A layer-14 body is sent across by a copy, and the original is destroyed.
		Assert.False(box);
		GameObject copy = Find("Box(Clone)");
		// The copy leaves B along B's up, (1, 0, 0), at (11.5, 0, 0), with its speed of 3 turned
		// to that way.
		Assert.Equal(new Vector3(11.5f, 0, 0), copy.transform.position);
		Assert.Equal(new Vector3(3, 0, 0), copy.rigidbody.velocity);
		EngineHost.Trigger(copy, b.gameObject);
		// A body arriving at B is not sent back until it has left B's trigger.
		Assert.Equal(new Vector3(11.5f, 0, 0), copy.transform.position);
		EngineHost.Trigger(copy, b.gameObject, "Exit");
		EngineHost.Trigger(copy, b.gameObject);
		Step();
		// Entering B again makes a copy of the copy back at (0, 0.5, 0).
		Assert.Equal(new Vector3(0, 0.5f, 0), Find("Box(Clone)(Clone)").transform.position);
		EngineHost.Trigger(cube, a.gameObject);
		Assert.Equal(new Vector3(12, 0, 0), cube.transform.position);
		// The cube, which has no Rigidbody, is moved itself rather than copied, to (12, 0, 0),
		// facing -x.
		Assert.Equal(new Vector3(-1, 0, 0), cube.transform.forward);
	}

	[Fact]
	public void ShotsBurstOnHitsAndLasersOnly () {
		Level(1);
		GameObject shot = Shoot("Q");
		shot.transform.position = new Vector3(1, 1, 5);
		EngineHost.Trigger(shot, Layouts.Obj<Collider>("Other").gameObject);
		Step();
		// A trigger from an object that is not a laser leaves the shot alive but pulls it to z
		// 0.1.
		Near(0.1f, shot.transform.position.z);
		EngineHost.Trigger(shot, Layouts.Obj<Collider>("Laser", null, "LaserColider").gameObject);
		Step();
		Assert.False(shot);
		// A laser destroys the shot and leaves a burst where it was.
		Assert.Equal(new Vector3(1, 1, 0.1f), Find("BalaChoca_Azul(Clone)").transform.position);
		Step(120);
		// The burst is gone after 120 frames.
		Assert.Null(Find("BalaChoca_Azul(Clone)"));
		EngineHost.Collide(Shoot("Q"), Player, Vector3.right);
		Step();
		Assert.Null(GameObject.FindGameObjectWithTag("Portador"));
		// A shot that hits the player also bursts.
		Assert.NotNull(Find("BalaChoca_Azul(Clone)"));
	}
}

/*
 * Plays the levels reached through the board, stepping frames and reading the shown texts, panels
 * and PlayerPrefs: the countdown and the restart it forces, laser deaths, energy points, the end
 * screen and the record it keeps, the level 19 camera turn and the music. Game.Level seeds the
 * prefs on the board before each level loads, and Play reuses those prefs so that runs can be
 * compared.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests {

	[Fact]
	public void TimerRunsOutAndTheLevelStartsAgain () {
		Level(1);
		// One frame has already run after the load, so the 30 second countdown shows 30 - 1/60 =
		// 29.983.
		Assert.Equal(new[] { "1", "1", "00:29:983" }, new[] { Text("MaxAzulC_1"), Text("MaxRojoC_1"), Text("Timer") });
		// At the 60 frames a second these tests assume, 1801 frames are more than the 29.983
		// seconds left.
		Step(1801);
		Assert.True(Hero.TasMuerto);
		Assert.Equal("00:00:000", Text("Timer"));
		GameObject first = Player;
		float fade = Get<dfPanel>("Fade").Opacity;
		Step(30);
		Assert.True(Get<dfPanel>("Fade").Opacity > fade);
		Step(35);
		// A destroyed engine object reads false, so the player seen before has been replaced by
		// the reload.
		Assert.False(first);
		Assert.Equal("Nivel_1", Application.loadedLevelName);
		Assert.False(Hero.TasMuerto);
		Assert.StartsWith("00:29:9", Text("Timer"));
	}

	[Fact]
	public void LaserKillsButNotAfterTheExit () {
		Level(1);
		GameObject first = Player;
		EngineHost.Trigger(Player, Layouts.Obj<Collider>("Laser", null, "LaserColider").gameObject);
		Step(65);
		Assert.False(first);
		Hero.MuertoPorLaser();
		Assert.True(Hero.TasMuerto);
		// The level is loaded again so that the exit can be reached with a living player.
		Level(1);
		Finish();
		Hero.MuertoPorLaser();
		Assert.False(Hero.TasMuerto);
	}

	[Fact]
	public void EnergyPointsLightInOrderAndOpenTheExit () {
		Level(1);
		for (int i = 1; i <= 5; i++) {
			Assert.Null(Find("ActivePortal"));
			EngineHost.Trigger(Player, Find("EnergyPoint_" + i));
			Step();
			Assert.Null(Find("EnergyPoint_" + i));
			Assert.Equal(i, Hero.TotalPoints);
			// After the i-th touch, exactly the first i of the five board labels are green.
			Assert.Equal(Enumerable.Range(1, 5).Select(k => k <= i), Enumerable.Range(1, 5).Select(k => Get<dfLabel>("Point_" + k).BackgroundColor == Color.green));
		}
		Assert.NotNull(Find("ActivePortal"));
	}

	[Fact]
	public void FromLevel19PointsOfOneNameGoTogether () {
		Level(19);
		// Adds a second object named EnergyPoint_1, so one touch removes both: six tagged points
		// become four, yet only one point is counted.
		Layouts.Obj<Collider>("EnergyPoint_1", null, "EnergyPoint");
		EngineHost.Trigger(Player, Find("EnergyPoint_1"));
		Step();
		Assert.Null(Find("EnergyPoint_1"));
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("EnergyPoint").Length);
		Assert.Equal(1, Hero.TotalPoints);
	}

	/// <summary>Plays level 1 again with the saved prefs: waits, maybe opens a blue portal, finishes.</summary>
	static string Play (int frames, bool portal) {
		EngineHost.Load("Nivel_1");
		Step();
		if (portal) Hit(Shoot("Q"), Vector3.right);
		// Shoot takes 17 frames and Hit 1 more, so subtracting 18 keeps each run the same length
		// whether or not a portal is opened.
		Step(frames - (portal ? 18 : 0));
		Finish();
		Step();
		string shown = Text("TextInFinal");
		// Waits at most 300 frames for the end screen to finish, so a screen that never ends fails
		// at the next assert and the loop cannot hang.
		for (int i = 0; i < 300 && !Control.FinTotalTIme; i++) Step();
		Assert.NotEqual(shown, Text("TextInFinal"));
		return PlayerPrefs.GetInt("Re_Azul_1") + " " + PlayerPrefs.GetFloat("Re_Time_1").ToString("0.000");
	}

	[Fact]
	public void EndShowsTheRunAndKeepsTheBestRecord () {
		Level(1);
		// 1 frame after the load, 120 waiting and 5 in Finish give 126 frames, which is 2.1 s,
		// together with the one blue portal.
		Assert.Equal("1 2.100", Play(120, true));
		Assert.Equal(1, PlayerPrefs.GetInt("Actividad_2"));
		Assert.Equal(new[] { "00:02:100", "1", "0" }, new[] { Text("TextInFinal"), Text("TPBLUE"), Text("TPRED") });
		// 120 frames after the end the time is still shown and the end panel is fully opaque.
		Step(120);
		Assert.Equal("00:02:100", Text("TextInFinal"));
		Assert.Equal(1, Get<dfPanel>("PanelEnd").Opacity);
		// The same 2.1 s with no portal replaces the record's blue count; 150 frames (2.6 s) leave
		// it as it was, and 90 frames (96 in all, 1.6 s) replace the time.
		Assert.Equal("0 2.100", Play(120, false));
		Assert.Equal("0 2.100", Play(150, true));
		Assert.Equal("0 1.600", Play(90, false));
	}

	[Fact]
	public void DimensionCameraTurnsAndSwapsTheLights () {
		Level(19);
		Assert.Null(Find("Light_2"));
		Transform cam = Find("Main Camera").transform;
		// Each call turns the camera half a turn about z and shows the other light.
		Control.CameraCambiar();
		Near(180, cam.eulerAngles.z);
		Assert.NotNull(Find("Light_2"));
		Assert.Null(Find("Light_1"));
		Control.CameraCambiar();
		Near(0, cam.eulerAngles.z);
		Assert.NotNull(Find("Light_1"));
		Assert.Null(Find("Light_2"));
	}

	[Fact]
	public void LevelMusicLoopsOnTheMainCamera () {
		Level(1);
		AudioSource music = Get<AudioSource>("Main Camera");
		// The music is the very instance that Resources.Load returns, not a copy.
		Assert.Same(Resources.Load("Sound/Fondo"), music.clip);
		Assert.True(music.loop && music.isPlaying);
	}
}

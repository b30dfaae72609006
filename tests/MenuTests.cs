/*
 * Drives the title screen and the level board: the title fade and its start button, the
 * decoration's patrol, the prefs the board seeds on first play, record texts, paging between the
 * two tables by button or swipe, and which levels a click may open. The board is read after one
 * step, since its seeding runs in that first frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests {

	[Fact]
	public void TitleFadesAndItsStartButtonOpensTheBoard () {
		Fresh("Index");
		Step(60);
		// After 60 frames the title fade has reached about 0.9 opacity.
		Near(0.9f, Get<dfPanel>("Fade").Opacity);
		Click("Start_B");
		Step();
		Assert.Equal("SelectLvl", Application.loadedLevelName);
	}

	[Fact]
	public void DecorationPatrolsBetweenItsTurns () {
		Fresh("Index");
		Transform decoration = Find("Decoration").transform;
		float last = decoration.position.x, min = last, max = last;
		int turns = 0, way = 0;
		for (int i = 0; i < 3000; i++) {
			Step();
			float x = decoration.position.x, dx = x - last;
			// The turning frame moves both ways and stays put.
			if (dx == 0) continue;
			// Each moving frame covers 0.3/60 times a factor from 3 to 9, between 0.015 and 0.045
			// on x.
			Assert.InRange(System.Math.Abs(dx), 3 * 0.3f / 60 - 1e-4f, 9 * 0.3f / 60 + 1e-4f);
			// Counts a turn whenever the sign of the step flips from that of the last moving
			// frame.
			if (way != 0 && System.Math.Sign(dx) != way) turns++;
			way = System.Math.Sign(dx);
			min = System.Math.Min(min, x);
			max = System.Math.Max(max, x);
			last = x;
		}
		Assert.True(turns >= 2);
		// Over 3000 frames the patrol reaches both ends, -18.7 and 11.3 to the left of the origin.
		Near(-18.7f, min, 0.05f);
		Near(-11.3f, max, 0.05f);
	}

	[Fact]
	public void BoardSeedsFirstPlayAndShowsOpenLevels () {
		Fresh("SelectLvl");
		Step();
		Assert.Equal(1, PlayerPrefs.GetInt("Inicio"));
		// First play opens level 1 alone among the checked levels.
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, new[] { 1, 2, 11, 12, 20 }.Select(i => PlayerPrefs.GetInt("Actividad_" + i)));
		Assert.Equal(15, PlayerPrefs.GetInt("PortalAzul_8"));
		Assert.Equal(12, PlayerPrefs.GetInt("PortalRojo_8"));
		// Level 8 is seeded with its limits: 15 blue and 12 red portals and 210 seconds.
		Assert.Equal(210f, PlayerPrefs.GetFloat("Time_8"));
		Assert.Null(Find("BlockLVL_1"));
		// An open level with no record shows its seeded limits: one portal of each colour and 30
		// seconds as 0:30.
		Assert.Equal(new[] { "1", "1", "0:30" }, new[] { Text("TexPortalAzul_1"), Text("TexPortalRojo_1"), Text("Tiempos_1") });
		Assert.NotNull(Find("BlockLVL_2"));
		// A locked level shows an empty time.
		Assert.Equal("", Text("Tiempos_2"));
		Assert.Null(Find("TableLvl_2"));
		Assert.Null(Find("Left_B"));
		Step(150);
		// Opacity keeps falling past zero within 150 frames.
		Assert.True(Get<dfPanel>("Fade").Opacity < 0);
	}

	[Fact]
	public void BoardShowsARecordOnceTheLevelHasOne () {
		Fresh();
		PlayerPrefs.SetInt("MiPrimero_1", 1);
		PlayerPrefs.SetInt("Re_Azul_1", 0);
		PlayerPrefs.SetInt("Re_Rojo_1", 2);
		// 75.5 seconds is shown as 1:15, whole minutes and the seconds without fraction.
		PlayerPrefs.SetFloat("Re_Time_1", 75.5f);
		EngineHost.Load("SelectLvl");
		Step();
		// With MiPrimero_1 set, the board shows the saved record rather than the seeded limits.
		Assert.Equal(new[] { "0", "2", "1:15" }, new[] { Text("TexPortalAzul_1"), Text("TexPortalRojo_1"), Text("Tiempos_1") });
	}

	/// <summary>
	/// Exactly one table is shown, with the button that leads to the other one.
	/// </summary>
	static void Shown (bool second) {
		Assert.Equal(second, (bool)Find("TableLvl_2"));
		Assert.Equal(!second, (bool)Find("TableLvl_1"));
		Assert.Equal(second, (bool)Find("Left_B"));
		Assert.Equal(!second, (bool)Find("Right_B"));
	}

	[Fact]
	public void ButtonsAndSwipesPageBetweenTheTables () {
		Fresh("SelectLvl");
		Step();
		Click("Right_B");
		Step();
		Shown(true);
		Click("Left_B");
		Step();
		Shown(false);
		GameObject control = Find("ControlGlobal");
		// A second left swipe stays on the second table and a second right swipe on the first, so
		// paging stops at both ends.
		foreach (var (swipe, second) in new[] { (SwipeDirection.Left, true), (SwipeDirection.Left, true), (SwipeDirection.Right, false), (SwipeDirection.Right, false), (SwipeDirection.Left, true) }) {
			control.SendMessage("On_SwipeEnd", new Gesture { swipe = swipe });
			Step();
			Shown(second);
		}
	}

	[Fact]
	public void OnlyAnOpenLevelOpens () {
		Fresh("SelectLvl");
		Step();
		// Level 2 is still locked, so its button leaves the board loaded.
		Click("Lvl_2");
		Step();
		Assert.Equal("SelectLvl", Application.loadedLevelName);
		Click("Lvl_1");
		Step();
		Assert.Equal("Nivel_1", Application.loadedLevelName);
	}
}

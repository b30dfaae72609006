/*
 * Runs Program.Main with the console captured and checks its printout: level 1 with all energy
 * points lit and an open exit, then the board's level 1 record.
 */
using System;
using System.IO;
using Xunit;

public class ExampleTests {

	[Fact]
	public void StartPlaysLevelOneAndTheBoardShowsItsRecord () {
		Game.Fresh();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Assert.Equal(0, Program.Main()); }
		finally { Console.SetOut(console); }
		string[] lines = output.ToString().Split('\n');
		Assert.Contains("[Nivel_1] energy points green green green green green, exit open", lines);
		Assert.Equal("[SelectLvl] level 1: 1 blue, 0 red, 0:01", lines[^4]);
	}
}

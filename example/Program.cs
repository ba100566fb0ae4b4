// The start: launches the game at its splash screen on the engine stand-in, then reads commands from
// standard input, one a line, and carries each out as a player's input (see README.md).
using System;

public static class Program {

	public static void Main() {
		Scenes.Boot();
		Console.WriteLine(Scenes.Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Scenes.Do(line);
		}
	}
}

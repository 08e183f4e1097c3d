/*
 * Top-level program: builds the scene, prints the pixel of each tap spot, the button names and the
 * first status line, then reads standard input one command per line until it ends or "quit"
 * arrives. Each well-formed command runs at least one frame and prints the new status. A malformed
 * one prints the usage line instead.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: loads the scene, then takes one command a line and prints what the screen shows.
PeacockScene scene = new PeacockScene();
// Pixels are rounded, ready to paste into a tap command.
Console.WriteLine("spots: " + string.Join(", ", scene.spots.Keys.Select(name =>
{
	Vector3 pixel = scene.SpotPixel(name);
	return $"{name} at {pixel.x:0} {pixel.y:0}";
})));
Console.WriteLine("buttons: " + string.Join(" ", scene.buttons.Keys));
Console.WriteLine(scene.Status());

string line;
while ((line = Console.ReadLine()) != null)
{
	// Dropping empty entries lets commands carry extra spaces.
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	if (words[0] == "quit" && words.Length == 1)
		break;
	else if (words[0] == "tap" && words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y))
		scene.Tap(x, y);
	else if (words[0] == "press" && words.Length == 2 && scene.buttons.ContainsKey(words[1]))
		scene.Press(words[1]);
	else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
		scene.Key(key);
	else if (words[0] == "wait" && words.Length == 2 && Number(words[1], out float seconds))
		scene.Wait(seconds);
	else
	{
		Console.WriteLine("usage: tap X Y | press NAME | key R | wait SECONDS | quit");
		// After a bad command, no frame runs and no status is printed.
		continue;
	}
	Console.WriteLine(scene.Status());
}

// Invariant culture means "0.5" parses the same on every machine.
static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

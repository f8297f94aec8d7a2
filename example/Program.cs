// The host's part: loads the level "Game", then reads typed commands, one a line, until the input ends.
using System;
using System.Globalization;
using UnityEngine;

GameLevel.Register();
Application.LoadLevel("Game");
Player.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ');
	float seconds;
	if (words.Length == 2 && words[0] == "click")
		Player.Click(words[1]);
	else if (line.Trim() == "back")
		Player.Press(KeyCode.Escape);
	else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		Player.Wait(seconds);
	else if (line.Trim() == "show")
	{
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (string shown in Player.Screen())
			Console.WriteLine(shown);
	}
	else
		Console.WriteLine("usage: click NAME | back | wait SECONDS | show");
}

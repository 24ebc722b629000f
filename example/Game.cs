// The host's part, which Unity's player and its scene files do for the game: it starts the game with
// setup's flags and the screen size, and feeds the player's input lines to the engine stand-in.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Game
{
	public static int Main(string[] args)
	{
		try { Start(args); }
		catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }
		string line;
		while ((line = Console.ReadLine()) != null) Play(line);
		return 0;
	}

	/// <summary>Each argument is a bool of setup to switch on, or the screen's WIDTHxHEIGHT. Returns with the menu started.</summary>
	public static void Start(params string[] args)
	{
		Screen.width = 960;
		Screen.height = 640;
		var sizes = args.Where(a => Regex.IsMatch(a, @"^\d+x\d+$")).ToArray();
		foreach (var size in sizes)
		{
			Screen.width = int.Parse(size.Split('x')[0]);
			Screen.height = int.Parse(size.Split('x')[1]);
		}
		var flags = args.Except(sizes).ToArray();
		foreach (var flag in flags)
			if (typeof(setup).GetField(flag)?.FieldType != typeof(bool))
				throw new ArgumentException("usage: example [mute|japaneseLanguageMode|resetScores|resetItems|resetLives|collectedAll ...] [WIDTHxHEIGHT]");
		Scenes.Register(flags);
		Engine.Boot("boot");
		Engine.Run(2 * Engine.FrameTime);
	}

	/// <summary>wait SECONDS, jump, tap, or the name of a tapped button's message.</summary>
	public static void Play(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "jump") { Input.Press("Jump"); Engine.Frame(); }
		else if (words[0] == "tap") { Input.Press("Fire1"); Engine.Frame(); Input.Release("Fire1"); Engine.Frame(); }
		else Engine.Send(words[0]);
	}
}

// The start: does the engine's part (the levels in build order, the objects the game keeps across
// levels), loads the level named on the command line, then plays the commands read from standard
// input, one a line: wait S, over NAME, click NAME, rclick.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.Build(Scenes.Kept);
		Host.LoadLevel(args.Length > 0 ? args[0] : "SHNO01_SCENE01");
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	public static void Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait": Host.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
			case "over": Host.Over(argument); break;
			case "click": Host.Over(argument); Host.Release(0); break;
			case "rclick": Host.Release(1); break;
			case "": break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}
}

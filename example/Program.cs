// The host that plays Unity's part: starts the game at scene 0, then plays a player's commands from FILE or stdin.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		try
		{
			Host.Start(0);
		}
		catch (Exception e)
		{
			Host.Report(e);
		}
		Host.Screen();
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			Host.Do(line);
		}
	}
}

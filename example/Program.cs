// The console host: does Unity's part (levels, prefabs, the player loop) and plays the typed commands.
//   example [PlayerPrefs file [platform, e.g. IPhonePlayer]]      then one command a line: click, slide, key, swipe, wait, show, quit
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 0) PlayerPrefs.FilePath = args[0];
		if (args.Length > 1) Application.SetPlatform((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[1], true));
		Host host = Host.Boot();
		bool echo = Console.IsInputRedirected;
		string line;
		while (!host.Finished && (line = Console.ReadLine()) != null)
		{
			if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
			Console.Write(host.Execute(line));
		}
		return 0;
	}
}

// Starts the game as the Unity player would: the first scene (intro, or the one named on the command
// line), then the typed commands from standard input, one a line, until it ends.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			bool android = Array.IndexOf(args, "--android") >= 0;
			string scene = "intro";
			foreach (string a in args) if (!a.StartsWith("--")) scene = a;
			PlayerPrefs.file = Path.Combine(Directory.GetCurrentDirectory(), "roller.prefs");
			Host.Setup(android);
			Engine.LoadScene(scene);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
				Host.Execute(line);
			}
			Engine.Quit();
		}
	}
}

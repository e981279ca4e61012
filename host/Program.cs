using System;
using UnityEngine;

namespace Host {
	// The start: builds the first scene, then runs the typed commands of standard input, one a line.
	public static class Program {
		public static int Main(string[] args) {
			Options options;
			try {
				options = Options.Parse(args);
			} catch (ArgumentException e) {
				Console.Error.WriteLine(e.Message);
				Console.Error.WriteLine("usage: Host [--platform NAME] [--merchant NAME] [--lite]");
				return 2;
			}
			Game.Start(options, null, Environment.TickCount);
			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) Commands.Execute(line);
			if (!EngineHost.QuitRequested) Application.Quit();
			return 0;
		}
	}
}

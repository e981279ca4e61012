using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	// One run of the program as the host starts it, with its own PlayerPrefs folder; commands are
	// typed as on the host's standard input.
	public sealed class Session : IDisposable {
		public readonly string Prefs;

		public Session(Options options = null, int seed = 1, string prefs = null) {
			Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
			EngineHost.Print = null;
			Game.Start(options ?? new Options(), Prefs, seed);
		}

		public static Options With(string args) { return Options.Parse(args.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }

		// A ride of the player in slot 1, started as typed: continue, play, the slot, the advert
		// closed. arrange runs once the slot's player is chosen, before the game scene loads.
		public static Session Ride(string options = "", Action arrange = null) {
			Session s = new Session(With(options)).Do("click btnContinue", "click btnPlay", "click btnResume1");
			if (arrange != null) arrange();
			return s.Do("wait 5.1", "click btnClose");
		}

		public PlayerMovement Player { get { return GameManager.GetPlayerMovement(); } }

		public Session Do(params string[] commands) {
			foreach (string c in commands) Commands.Execute(c);
			return this;
		}

		// The host's show lines for the commands given.
		public string[] Show() {
			int from = EngineHost.Output.Count;
			Commands.Execute("show");
			return EngineHost.Output.Skip(from).ToArray();
		}

		public GameObject Find(string name) { return GameObject.Find(name); }
		public string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
		public bool Active(string name) { return GameObject.Find(name) != null; }
		public string[] Buttons() { return Show().Last().Substring("buttons: ".Length).Split(' ', StringSplitOptions.RemoveEmptyEntries); }
		public string[] Log { get { return EngineHost.Output.ToArray(); } }

		// The same program started again on the same saved data.
		public Session Restart(Options options = null) { return new Session(options, 2, Prefs); }

		public void Dispose() {
			if (Directory.Exists(Prefs)) Directory.Delete(Prefs, true);
		}
	}
}

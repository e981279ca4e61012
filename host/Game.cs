/*
 * Parses command-line options into an Options object. Game.Start then stores them, resets
 * EngineHost, registers the five scene builders and loads the splash scene.
 */
using System;
using UnityEngine;

namespace Host {
	// What a Unity build and its inspector fix: the platform, the merchant and the lite flag.
	public class Options {
		public RuntimePlatform? Platform;
		public Utils.MERCHANT Merchant;
		public bool Lite;

		/// <summary>
		/// --lite sets Lite, and --platform and --merchant each read the next argument. A flag
		/// given last with no value, or any other word, throws ArgumentException naming it.
		/// </summary>
		public static Options Parse(string[] args) {
			Options o = new Options();
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--lite") o.Lite = true;
				else if (args[i] == "--platform" && i + 1 < args.Length) o.Platform = Parse<RuntimePlatform>(args[++i]);
				else if (args[i] == "--merchant" && i + 1 < args.Length) o.Merchant = Parse<Utils.MERCHANT>(args[++i]);
				else throw new ArgumentException("unknown option: " + args[i]);
			}
			return o;
		}

		/// <summary>
		/// Lookup ignores case. IsDefined also rejects a number that matches no member, so "99"
		/// fails even though TryParse accepts it.
		/// </summary>
		static T Parse<T>(string name) where T : struct {
			T value;
			if (!Enum.TryParse(name, true, out value) || !Enum.IsDefined(typeof(T), value)) {
				throw new ArgumentException("unknown " + typeof(T).Name + ": " + name + " (one of " + string.Join(", ", Enum.GetNames(typeof(T))) + ")");
			}
			return value;
		}
	}

	public static class Game {
		public const string FirstScene = "Splash";
		public static Options Options;

		// Resets the engine, registers every scene, opens the first one and runs its first frame.
		public static void Start(Options options, string prefsFolder, int seed) {
			// The options are stored before any scene builds, because GameScene.Build reads
			// Game.Options.Lite.
			Options = options;
			EngineHost.Reset(prefsFolder, seed);
			// Without --platform, EngineHost.Platform is not assigned here.
			if (options.Platform.HasValue) EngineHost.Platform = options.Platform.Value;
			EngineHost.RegisterScene(FirstScene, SplashScene.Build);
			EngineHost.RegisterScene(Utils.GetSceneName(Utils.GAMESCENES.MENU), MenuScene.Build);
			EngineHost.RegisterScene(Utils.GetSceneName(Utils.GAMESCENES.ADDUNGEONLURK), AdvertScene.Build);
			EngineHost.RegisterScene(Utils.GetSceneName(Utils.GAMESCENES.GAME), GameScene.Build);
			EngineHost.RegisterScene(Utils.GetSceneName(Utils.GAMESCENES.ZONE1RESULTS), ResultsScene.Build);
			EngineHost.LoadLevel(FirstScene);
			EngineHost.Step();
		}
	}
}

using UnityEngine;

namespace Host {
	// The first scene: the continue button appears once the menu can be loaded.
	public static class SplashScene {
		public static void Build() {
			Host.Build.Obj("SceneSwitcher").AddComponent<SceneSwitcher>();
			GameObject splash = Host.Build.Obj("Splash");
			EnableContinueOnLoad loader = splash.AddComponent<EnableContinueOnLoad>();
			loader.btnContinue = Host.Build.Button("btnContinue", splash, splash, "OnPress_LoadMenu", false);
		}
	}
}

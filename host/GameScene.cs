using UnityEngine;

namespace Host {
	// The game scene.
	public static class GameScene {
		public static void Build() {
			Host.Build.Obj("SceneSwitcher").AddComponent<SceneSwitcher>();
		}
	}
}

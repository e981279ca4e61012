using UnityEngine;

// On the scene object "SceneSwitcher"; loads scenes by their Utils.GAMESCENES name.
public class SceneSwitcher : MonoBehaviour {

	public static SceneSwitcher instance;

	void Awake() {
		instance = this;
	}

	public void LoadLevel(Utils.GAMESCENES scene) {
		Application.LoadLevel(Utils.GetSceneName(scene));
	}
}

using UnityEngine;

// On "DemoHandler": the upgrade prompt of the lite build.
public class DemoHandler : MonoBehaviour {

	public enum AdvertTypes { SKILLS, POTIONS, VEHICLES, QUESTS }

	public void DisplayUpgradeMessage(string message, AdvertTypes type, string title) {
	}
}

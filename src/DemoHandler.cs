using UnityEngine;

// On "DemoHandler": the upgrade prompt of the lite build, a panel with its title and message and
// one advert a type (adverts in AdvertTypes order), set in the inspector.
public class DemoHandler : MonoBehaviour {

	public enum AdvertTypes { SKILLS, POTIONS, VEHICLES, QUESTS }

	public GameObject pnlUpgrade;
	public UILabel lblTitle;
	public UILabel lblMessage;
	public GameObject[] adverts = new GameObject[0];

	// Shows the panel with only the advert of this type.
	public void DisplayUpgradeMessage(string message, AdvertTypes type, string title) {
		lblTitle.text = title;
		lblMessage.text = message;
		for(int i = 0; i < adverts.Length; i++) {
			adverts[i].SetActive(i == (int)type);
		}
		pnlUpgrade.SetActive(true);
	}
}

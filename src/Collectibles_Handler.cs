using UnityEngine;

// On "CollectiblesHandler": trinket rarities and trinket achievements.
public class Collectibles_Handler : MonoBehaviour {

	public Utils.COLLECTIBLERARITY GetTrinketRarity(Utils.COLLECTIBLEITEMNAMES trinket) {
		return default(Utils.COLLECTIBLERARITY);
	}

	public void CheckAchievementUnlocks(Utils.COLLECTIBLEITEMNAMES trinket) {
	}
}

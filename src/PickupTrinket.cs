using UnityEngine;

// On each pooled trinket: the player's magnet collects it as a quest reward gives one, with its
// rarity and achievement checks, and it starts the trinket's buff; then it goes back to its pool.
public class PickupTrinket : MonoBehaviour {

	public Utils.COLLECTIBLEITEMNAMES trinket;
	public Utils.BuffNames buff;

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Magnet") {
			CollectTrinket();
		}
	}

	void CollectTrinket() {
		Utils.AddTrinketToCollection(trinket, 1);
		GameManager.GetPlayerMovement().AddStatCollectibleRarity(GameManager.GetCollectiblesHandler().GetTrinketRarity(trinket), trinket);
		GameManager.GetCollectiblesHandler().CheckAchievementUnlocks(trinket);
		GameManager.GetBuffsHandler().GetNewBuffsItem(buff);
		GameManager.GetPoolingHandler().GetPooledList(PoolingHandler.GetGoNameByTrinketName(trinket)).ReleaseElement(gameObject, true);
	}
}

using UnityEngine;

// On "PotionsHandler": quick-bar slots 1..8 use the potions in Utils.PotionNames order; the
// potion catalogue (set in the inspector) holds each potion's price.
public class PotionsHandler : MonoBehaviour {

	public PotionItem[] potions = new PotionItem[0];

	public void UseSlot1(bool fromPickup) {
		if(UsePotion(Utils.PotionNames.HEALTHPOTION, fromPickup)) {
			GameManager.GetOrkHPBarHandler().RestoreFullHealth();
			GameManager.GetPlayerMovement().AddStatHealthPotionsUsed(1);
		}
	}

	// A push along the sled's velocity, as a speed ball gives; without a rider (after death) there
	// is nothing to push.
	public void UseSlot2(bool fromPickup) {
		if(UsePotion(Utils.PotionNames.SPEEDPOTION, fromPickup)) {
			GameObject player = GameManager.GetPlayer();
			if(player != null) player.rigidbody.AddForce(player.rigidbody.velocity * 10000.0f);
			GameManager.GetPlayerMovement().AddStatSpeedBoostsUsed(1);
			GameManager.GetBuffsHandler().GetNewBuffsItem(Utils.BuffNames.SPEEDPOTION);
		}
	}

	public void UseSlot3(bool fromPickup) {
		if(UsePotion(Utils.PotionNames.ANTIGRAVITYPOTION, fromPickup)) {
			GameManager.GetBuffsHandler().GetNewBuffsItem(Utils.BuffNames.ANTIGRAVITY);
		}
	}

	public void UseSlot4(bool fromPickup) {
		if(UsePotion(Utils.PotionNames.FROSTPOTION, fromPickup)) {
			GameManager.GetBuffsHandler().GetNewBuffsItem(Utils.BuffNames.FROSTPOTION);
		}
	}

	public void UseSlot5(bool fromPickup) {
		if(UsePotion(Utils.PotionNames.SLICKPOTION, fromPickup)) {
			GameManager.GetBuffsHandler().GetNewBuffsItem(Utils.BuffNames.SLICKPOTION);
		}
	}

	public void UseSlot6(bool fromPickup) {
		if(UsePotion(Utils.PotionNames.STINKPOTION, fromPickup)) {
			GameManager.GetBuffsHandler().GetNewBuffsItem(Utils.BuffNames.STINKPOTION);
		}
	}

	// A picked-up yeti potion has its own buff.
	public void UseSlot7(bool fromPickup) {
		if(UsePotion(Utils.PotionNames.YETIPOTION, fromPickup)) {
			GameManager.GetBuffsHandler().GetNewBuffsItem(fromPickup ? Utils.BuffNames.YETIPOTIONPICKUP : Utils.BuffNames.YETIPOTION);
		}
	}

	// Health and speed balls rain down ahead, as on a top speed.
	public void UseSlot8(bool fromPickup) {
		if(UsePotion(Utils.PotionNames.RAINBALLPOTION, fromPickup)) {
			GameManager.GetSpawnHandler().StartSpawning(SpawnHandler.SPAWNSTYLE.MASSIVEDROP, new SpawnHandler.SPAWNNAME[2] {SpawnHandler.SPAWNNAME.HEALTHBALLS, SpawnHandler.SPAWNNAME.SPEEDBALLS}, 1f, 0.2f, 100f);
		}
	}

	// Slots 9 and 0 hold no potion.
	public void UseSlot9() {
	}

	public void UseSlot0() {
	}

	// A pickup's potion is free; from the quick bar one is taken from the player's potions, and
	// without one nothing happens. The yeti potions are the quick bar's 99 once the YETIPOTION
	// achievement is unlocked, and are never used up.
	bool UsePotion(Utils.PotionNames potion, bool fromPickup) {
		if(fromPickup) {
			return true;
		}
		if(potion == Utils.PotionNames.YETIPOTION) {
			return GameManager.GetAchievementManager() != null && GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.YETIPOTION).isUnlocked;
		}
		if(Utils.GetPotionCount(potion) <= 0) {
			return false;
		}
		Utils.AddToPotionCount(potion, -1);
		GameManager.GetGameUI().RefreshPotions();
		return true;
	}

	// The coins, then each trinket the potion costs, e.g. "500 + 2 Snowmen".
	public string GetPotionCostForLabel(Utils.PotionNames potion) {
		PotionItem pi = GetPotionItem(potion);
		string label = pi.coinCost.ToString();
		foreach(PotionTrinketCost pt in pi.trinketCost) {
			label += " + " + pt.numberOfTrinkets + " " + Utils.GetTrinketDisplayName(pt.trinketName, pt.numberOfTrinkets > 1);
		}
		return label;
	}

	// Never null.
	public PotionItem GetPotionItem(Utils.PotionNames potion) {
		foreach(PotionItem item in potions) {
			if(item.pName == potion) {
				return item;
			}
		}
		PotionItem pi = new PotionItem();
		pi.pName = potion;
		return pi;
	}
}

using UnityEngine;

// On "PotionsHandler": quick-bar slots 1..8 use the potions in Utils.PotionNames order; the
// potion catalogue (set in the inspector) holds each potion's price.
public class PotionsHandler : MonoBehaviour {

	public PotionItem[] potions = new PotionItem[0];

	public void UseSlot1(bool fromPickup) {
	}

	public void UseSlot2(bool fromPickup) {
	}

	public void UseSlot3(bool fromPickup) {
	}

	public void UseSlot4(bool fromPickup) {
	}

	public void UseSlot5(bool fromPickup) {
	}

	public void UseSlot6(bool fromPickup) {
	}

	public void UseSlot7(bool fromPickup) {
	}

	public void UseSlot8(bool fromPickup) {
	}

	public void UseSlot9() {
	}

	public void UseSlot0() {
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

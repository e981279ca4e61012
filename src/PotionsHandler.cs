using UnityEngine;

// On "PotionsHandler": quick-bar slots 1..8 use the potions in Utils.PotionNames order.
public class PotionsHandler : MonoBehaviour {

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

	public string GetPotionCostForLabel(Utils.PotionNames potion) {
		return string.Empty;
	}

	// Never null.
	public PotionItem GetPotionItem(Utils.PotionNames potion) {
		PotionItem pi = new PotionItem();
		pi.pName = potion;
		return pi;
	}
}

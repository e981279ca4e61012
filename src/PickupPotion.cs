/*
 * Collected when a Magnet-tagged collider enters the trigger: shows a found message with the
 * potion's name and image, activates the matching potion slot and destroys itself.
 */
using UnityEngine;

public class PickupPotion : MonoBehaviour {

	public PotionItem itemDetail;
	private bool isColliding;
	public float chanceToPlayMusic = 1.0f;
	
	void OnTriggerEnter(Collider other) {
		// Destroy takes effect only at the end of the frame, so isColliding stops a second trigger
		// in that frame from collecting the potion twice.
		if(isColliding == false) {
			if(other.tag == "Magnet") {
				isColliding = true;
			GameManager.GetMsgDisplayBonus().DisplayMessage("Found " + Utils.GetPotionName(itemDetail.pName, false) + "!", Utils.MESSAGESTYLEBONUS.POTIONFOUND, Utils.GetPotionCollectibleAtlasImageName(itemDetail.pName));
				SpawnAssociatedObjects();
				Destroy(this.gameObject);
			}
		}
	}	
	
	private void SpawnAssociatedObjects() {
		// The eight names map to slots 1 to 8 in order. Any other name activates nothing, but the
		// message is still shown and the pickup destroyed.
		switch(itemDetail.pName) {	
			case Utils.PotionNames.HEALTHPOTION:
				GameManager.GetPotionsHandler().UseSlot1(true);
			break;
			case Utils.PotionNames.SPEEDPOTION:
				GameManager.GetPotionsHandler().UseSlot2(true);
			break;
			case Utils.PotionNames.ANTIGRAVITYPOTION:
				GameManager.GetPotionsHandler().UseSlot3(true);
			break;
			case Utils.PotionNames.FROSTPOTION:
				GameManager.GetPotionsHandler().UseSlot4(true);
			break;
			case Utils.PotionNames.SLICKPOTION:
				GameManager.GetPotionsHandler().UseSlot5(true);
			break;
			case Utils.PotionNames.STINKPOTION:
				GameManager.GetPotionsHandler().UseSlot6(true);
			break;
			case Utils.PotionNames.YETIPOTION:
				GameManager.GetPotionsHandler().UseSlot7(true);
			break;
			case Utils.PotionNames.RAINBALLPOTION:
				GameManager.GetPotionsHandler().UseSlot8(true);
			break;
		}
	}
}

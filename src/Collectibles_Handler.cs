using UnityEngine;

// On "CollectiblesHandler": trinket rarities and trinket achievements. Each trinket not listed
// under a higher rarity (set in the inspector) is common.
public class Collectibles_Handler : MonoBehaviour {

	public Utils.COLLECTIBLEITEMNAMES[] uncommonTrinkets = new Utils.COLLECTIBLEITEMNAMES[0];
	public Utils.COLLECTIBLEITEMNAMES[] rareTrinkets = new Utils.COLLECTIBLEITEMNAMES[0];
	public Utils.COLLECTIBLEITEMNAMES[] legendaryTrinkets = new Utils.COLLECTIBLEITEMNAMES[0];

	public Utils.COLLECTIBLERARITY GetTrinketRarity(Utils.COLLECTIBLEITEMNAMES trinket) {
		if(System.Array.IndexOf(legendaryTrinkets, trinket) >= 0) {
			return Utils.COLLECTIBLERARITY.LENGENDARY;
		}
		if(System.Array.IndexOf(rareTrinkets, trinket) >= 0) {
			return Utils.COLLECTIBLERARITY.RARE;
		}
		if(System.Array.IndexOf(uncommonTrinkets, trinket) >= 0) {
			return Utils.COLLECTIBLERARITY.UNCOMMON;
		}
		return Utils.COLLECTIBLERARITY.COMMON;
	}

	// The ten-of-a-kind collections, from the trinkets the player holds; PlayerMovement's rarity
	// stats may already have unlocked them, so only a locked one is unlocked here.
	public void CheckAchievementUnlocks(Utils.COLLECTIBLEITEMNAMES trinket) {
		if(trinket == Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE && Utils.GetTrinketCount(trinket) >= 10) {
			if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.HOESBEDIRTY).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.HOESBEDIRTY);
		}
		if(trinket == Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX && Utils.GetTrinketCount(trinket) >= 10) {
			if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.FEELTHELOVE).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.FEELTHELOVE);
		}
	}
}

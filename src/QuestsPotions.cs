using UnityEngine;

// One required or rewarded potion type and how many of it.
[System.Serializable]
public class QuestsPotions {

	public Utils.PotionNames potion;
	public int amountOfPotions;
}

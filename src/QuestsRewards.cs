using UnityEngine;

// What a quest gives; arrays start empty so .Length is always safe.
[System.Serializable]
public class QuestsRewards {

	public int coins;
	public QuestsPotions[] potions = new QuestsPotions[0];
	public QuestsTrinkets[] trinkets = new QuestsTrinkets[0];
	public QuestsSkills[] skills = new QuestsSkills[0];
}

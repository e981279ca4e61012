using UnityEngine;

// What a quest asks for; arrays start empty so .Length is always safe.
[System.Serializable]
public class QuestsConditions {

	public int coins;
	public QuestsPotions[] potions = new QuestsPotions[0];
	public QuestsTrinkets[] trinkets = new QuestsTrinkets[0];
	public QuestsSkills[] skills = new QuestsSkills[0];
}

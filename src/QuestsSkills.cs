using UnityEngine;

// One required or rewarded skill and its amount.
[System.Serializable]
public class QuestsSkills {

	public Utils.SkillsNames skillName;
	public float amountOfSkill;
}

using UnityEngine;

// On "SkillsHandler": the player's skill levels.
public class SkillsHandler : MonoBehaviour {

	// Normalised 0..1.
	public float GetCurrentSkillAmount(Utils.SkillsNames skill) {
		return 0f;
	}

	// Raw level.
	public float GetCurrentSkillAmountReal(Utils.SkillsNames skill) {
		return 0f;
	}

	public void AddToSkill(Utils.SkillsNames skill, float amount, bool flag = false) {
	}
}

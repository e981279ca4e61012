using UnityEngine;

// On "SkillsHandler", with one SkillsItem per skill beneath it. A skill's real level is its
// item's base value plus the levels bought (saved through Utils); the slider skills are full at
// 20 levels, so their amount runs from 0 to 1 in steps of 0.05.
public class SkillsHandler : BaseSkillsHandler {

	const float LEVELS = 20f;

	SkillsItem GetSkillsItem(Utils.SkillsNames skill) {
		foreach(SkillsItem item in GetComponentsInChildren<SkillsItem>()) {
			if(item.sName == skill) {
				return item;
			}
		}
		return null;
	}

	public float GetCurrentSkillAmount(Utils.SkillsNames skill) {
		SkillsItem item = GetSkillsItem(skill);
		if(item != null && item.unlimited) {
			return GetCurrentSkillAmountReal(skill);
		}
		return Mathf.Clamp(GetCurrentSkillAmountReal(skill) / LEVELS, 0f, 1f);
	}

	public float GetCurrentSkillAmountReal(Utils.SkillsNames skill) {
		SkillsItem item = GetSkillsItem(skill);
		return (item != null ? item.currentValue : 0f) + Utils.GetSkillsAmount(skill);
	}

	// save writes the prefs at once.
	public void AddToSkill(Utils.SkillsNames skill, float amount, bool save = false) {
		float bought = Utils.GetSkillsAmount(skill) + amount;
		SkillsItem item = GetSkillsItem(skill);
		if(item == null || !item.unlimited) {
			bought = Mathf.Min(bought, LEVELS);
		}
		Utils.SetSkillAmount(skill, bought);
		if(save) {
			PlayerPrefs.Save();
		}
	}
}

using UnityEngine;

// On "StatSubmissionHandler": hands stats and achievements to the platform's service. Kongregate
// on the web takes them as stats; where the platform has no service, what would go is logged.
public class StatSubmissionHandler : MonoBehaviour {

	void Submit(string statName, int value) {
		if(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.WEB && GameManager.GetMerchant() == Utils.MERCHANT.KONGREGATE) {
			KongregateAPI.SubmitStat(statName, value);
		} else {
			Debug.Log("Stat " + statName + ": " + value);
		}
	}

	public void SubStat_DistanceTravelled(int distance) {
		Submit("DistanceTravelled", distance);
	}

	public void UnlockAchievement(Utils.ACHIEVEMENTNAMES achievement) {
		Submit(achievement.ToString(), 1);
	}

	public void SubAch_AllAchievementsComplete() {
		Submit("AllAchievementsComplete", 1);
	}
}

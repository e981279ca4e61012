using UnityEngine;

// On "StatSubmissionHandler": hands scores and achievements to the platform's service.
public class StatSubmissionHandler : MonoBehaviour {

	public void SubStat_DistanceTravelled(int distance) {
	}

	public void UnlockAchievement(Utils.ACHIEVEMENTNAMES achievement) {
	}

	public void SubAch_AllAchievementsComplete() {
	}
}

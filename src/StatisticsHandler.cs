using UnityEngine;

// On "StatisticsHandler": the record flags of the round and the stats window shown on death.
public class StatisticsHandler : MonoBehaviour {

	public bool isNewSpeedRecord;
	public bool isNewHangTimeRecord;
	public GameObject statsWindow;

	public void DisplayStatsWindowOnDeath() {
		statsWindow.SetActive(true);
	}
}

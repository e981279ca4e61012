using UnityEngine;

// On "StatisticsHandler": record flags of the round and the stats window on death.
public class StatisticsHandler : MonoBehaviour {

	public bool isNewSpeedRecord;
	public bool isNewHangTimeRecord;

	public void DisplayStatsWindowOnDeath() {
	}
}

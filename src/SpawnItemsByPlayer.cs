using UnityEngine;
using System.Collections;

// Optional, on the player: drops speed and health balls ahead of the player every
// timeBetweenSpawns seconds; beaten records shorten that time down to minTimeBetweenSpawns.
public class SpawnItemsByPlayer : MonoBehaviour {

	public SpawnHandler.SPAWNNAME[] namesToSpawn = { SpawnHandler.SPAWNNAME.SPEEDBALLS, SpawnHandler.SPAWNNAME.HEALTHBALLS };
	public float timeBetweenSpawns = 60f;
	public float minTimeBetweenSpawns = 20f;
	public float spawnRateStep = 5f;
	public float distanceAhead = 100f;

	private void Start() {
		StartCoroutine(SpawnItems());
	}

	private IEnumerator SpawnItems() {
		while(true) {
			yield return new WaitForSeconds(timeBetweenSpawns);
			GameManager.GetSpawnHandler().StartSpawning(SpawnHandler.SPAWNSTYLE.MASSIVEDROP, namesToSpawn, 1f, 0.5f, distanceAhead);
		}
	}

	// True when the rate went up: not when canIncrease is false or the shortest time is reached.
	public bool TryIncreasingSpawnRate(bool canIncrease) {
		if(!canIncrease || timeBetweenSpawns <= minTimeBetweenSpawns) {
			return false;
		}
		timeBetweenSpawns -= spawnRateStep;
		if(timeBetweenSpawns < minTimeBetweenSpawns) {
			timeBetweenSpawns = minTimeBetweenSpawns;
		}
		return true;
	}
}

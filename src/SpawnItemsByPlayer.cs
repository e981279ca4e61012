using UnityEngine;
using System.Collections;

// Optional, on the player: drops speed and health balls ahead of the player every
// timeBetweenSpawns seconds, beaten records shortening that time down to minTimeBetweenSpawns; and
// lays a line of coins from the coin pool on the ground ahead every timeBetweenCoins seconds.
public class SpawnItemsByPlayer : MonoBehaviour {

	public SpawnHandler.SPAWNNAME[] namesToSpawn = { SpawnHandler.SPAWNNAME.SPEEDBALLS, SpawnHandler.SPAWNNAME.HEALTHBALLS };
	public float timeBetweenSpawns = 60f;
	public float minTimeBetweenSpawns = 20f;
	public float spawnRateStep = 5f;
	public float distanceAhead = 100f;

	public float timeBetweenCoins = 3f;
	public int coinsInALine = 5;
	public float coinSpacing = 10f;

	private void Start() {
		StartCoroutine(SpawnItems());
		StartCoroutine(SpawnCoins());
	}

	private IEnumerator SpawnCoins() {
		while(true) {
			yield return new WaitForSeconds(timeBetweenCoins);
			Vector3 ahead = new Vector3(transform.forward.x, 0, transform.forward.z).normalized;
			for(int i = 0; i < coinsInALine; i++) {
				Vector3 pos = transform.position + ahead * (distanceAhead + i * coinSpacing);
				RaycastHit hit;
				if(Physics.Raycast(pos + Vector3.up * distanceAhead, -Vector3.up, out hit, distanceAhead * 10f, 1)) {
					pos = hit.point + Vector3.up;
				}
				GameManager.GetPoolingHandler().GetPooledList(PoolingHandler.GONAME.COIN).GetElement().transform.position = pos;
			}
		}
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

using UnityEngine;

// Optional, on the player: raises the spawn rate as records are beaten.
public class SpawnItemsByPlayer : MonoBehaviour {

	// True when the rate went up.
	public bool TryIncreasingSpawnRate(bool flag) {
		return false;
	}
}

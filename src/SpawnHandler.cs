using UnityEngine;

// On "SpawnHandler": drops pickups and enemies around the player.
public class SpawnHandler : MonoBehaviour {

	public enum SPAWNSTYLE { LINEDUP, MASSIVEDROP }

	// HEALTHBALLS is 0: PlayerMovement spawns new SPAWNNAME[1] for health balls.
	public enum SPAWNNAME { HEALTHBALLS, SPEEDBALLS, ORC, LIGHTNINGBOLT }

	public void StartSpawning(SPAWNSTYLE style, SPAWNNAME[] names, float a, float b, float c, Vector3 minScale = default(Vector3), Vector3 maxScale = default(Vector3), GameObject parent = null, bool flag = false) {
	}
}

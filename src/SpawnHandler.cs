using UnityEngine;
using System.Collections;

// On "SpawnHandler": takes pickups and enemies from PoolingHandler's pools and places them on the
// ground ahead of the player.
public class SpawnHandler : MonoBehaviour {

	public enum SPAWNSTYLE { LINEDUP, MASSIVEDROP }

	// HEALTHBALLS is 0: PlayerMovement spawns new SPAWNNAME[1] for health balls.
	public enum SPAWNNAME { HEALTHBALLS, SPEEDBALLS, ORC, LIGHTNINGBOLT }

	/// <summary>
	/// Every timeBetweenSpawns seconds over spawnTime seconds, one object of each name goes on the
	/// ground distanceAhead in front of the player: lined up on the player's way, or, in a massive
	/// drop, scattered up to half that distance around that point. Objects are scaled between
	/// minScale and maxScale unless both are zero, and placed under parent when one is given. Every
	/// caller passes flag false; it is not read.
	/// </summary>
	public void StartSpawning(SPAWNSTYLE style, SPAWNNAME[] names, float spawnTime, float timeBetweenSpawns, float distanceAhead, Vector3 minScale = default(Vector3), Vector3 maxScale = default(Vector3), GameObject parent = null, bool flag = false) {
		StartCoroutine(Spawn(style, names, (int)Mathf.Round(spawnTime / timeBetweenSpawns), timeBetweenSpawns, distanceAhead, minScale, maxScale, parent));
	}

	private IEnumerator Spawn(SPAWNSTYLE style, SPAWNNAME[] names, int count, float timeBetweenSpawns, float distanceAhead, Vector3 minScale, Vector3 maxScale, GameObject parent) {
		for(int i = 0; i < count; i++) {
			if(i > 0) yield return new WaitForSeconds(timeBetweenSpawns);
			foreach(SPAWNNAME sName in names) {
				GameObject go = GameManager.GetPoolingHandler().GetPooledList(GetGoName(sName)).GetElement();
				if(parent != null) go.transform.parent = parent.transform;
				if(minScale != Vector3.zero || maxScale != Vector3.zero) {
					go.transform.localScale = Vector3.Lerp(minScale, maxScale, Random.Range(0f, 1f));
				}
				go.transform.position = GetSpawnPosition(style, distanceAhead);
			}
		}
	}

	// The pool each name is taken from; lightning bolts are the white balls.
	private static PoolingHandler.GONAME GetGoName(SPAWNNAME sName) {
		switch(sName) {
		case SPAWNNAME.SPEEDBALLS:
			return PoolingHandler.GONAME.BALLSBLUE;
		case SPAWNNAME.ORC:
			return PoolingHandler.GONAME.YETIDUDE;
		case SPAWNNAME.LIGHTNINGBOLT:
			return PoolingHandler.GONAME.BALLSWHITE;
		default:
			return PoolingHandler.GONAME.BALLSRED;
		}
	}

	// The ground distanceAhead along the player's heading, or scattered around it; where no ground
	// is found the point itself.
	private Vector3 GetSpawnPosition(SPAWNSTYLE style, float distanceAhead) {
		Transform player = GameManager.GetPlayer().transform;
		Vector3 ahead = new Vector3(player.forward.x, 0, player.forward.z).normalized * distanceAhead;
		Vector3 pos = player.position + ahead;
		if(style == SPAWNSTYLE.MASSIVEDROP) {
			float spread = distanceAhead / 2f;
			pos += new Vector3(Random.Range(-spread, spread), 0, Random.Range(-spread, spread));
		}
		RaycastHit hit;
		if(Physics.Raycast(pos + Vector3.up * distanceAhead, -Vector3.up, out hit, distanceAhead * 10f, 1)) {
			pos = hit.point;
		}
		return pos;
	}
}

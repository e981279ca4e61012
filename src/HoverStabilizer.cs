using UnityEngine;

// On the player: keeps the sled from rolling over; ramps switch it off.
public class HoverStabilizer : MonoBehaviour {

	public float stability = 2f;

	void Update() {
		Vector3 angles = transform.eulerAngles;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(angles.x, angles.y, 0), Time.deltaTime * stability);
	}
}

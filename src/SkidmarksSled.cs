using UnityEngine;

// On the sledder ragdoll: skid marks of the sliding body.
public class SkidmarksSled : MonoBehaviour {

	public GameObject player;

	public void ConfigureRigidbody() {
	}
}

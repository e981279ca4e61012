/*
 * Pushes a Player-tagged rigidbody along its own local y axis each physics step it stays inside
 * this trigger.
 */
using UnityEngine;

public class PlayerRampGravity : MonoBehaviour {
	public float forceDownValue = -5000.0f;
	private void OnTriggerStay(Collider other){
		if(other.gameObject.tag == "Player"){
			
			other.gameObject.rigidbody.AddRelativeForce(0, forceDownValue, 0);
		}
	}
}

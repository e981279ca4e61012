/*
 * Attaches the halberd to the holder object found by name, then frees the head. After a 0.3 second
 * scaled wait, TryPickup parents the halberd with a zeroed local transform and removes the head's
 * Joint. It then pushes the head with an explosion force and disables this component so Update
 * stops.
 */
using UnityEngine;

public class PickupHalberd : MonoBehaviour {

	private bool pickingUp = false;
	
	public GameObject halberd;
	private GameObject halberdParent;
	public GameObject head;
	
	private void AssignParent() {
		halberdParent = GameObject.Find("LurkUnchainedWeaponHolder");
	}
	
	private System.Collections.IEnumerator TryPickup() {
		
		yield return new WaitForSeconds(0.3f);
		
		// Any failure, such as a missing rigidbody or holder, is swallowed and pickingUp is
		// cleared, so Update tries again.
		try {
			halberd.SetActive(true);
			halberd.transform.parent = halberdParent.transform;
			halberd.transform.localPosition = Vector3.zero;
			halberd.transform.localRotation = Quaternion.identity;
			halberd.transform.localScale = new Vector3(1, 1, 1);
			Destroy(head.GetComponent<Joint>());
			head.rigidbody.AddExplosionForce(10.0f, Vector3.up, 2);	
			pickingUp = false;
			this.enabled = false;
		} catch {
			pickingUp = false;
		}

	}
	
	void Update() {
		// pickingUp stops a second attempt from starting while one is still waiting, and Update
		// keeps looking up the holder until it exists.
		if(pickingUp == false) {
			pickingUp = true;
			if(halberdParent) {
				StartCoroutine(TryPickup());	
			} else {
				AssignParent();
				pickingUp = false;			
			}
		}
		
	}

}

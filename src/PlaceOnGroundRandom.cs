/*
 * Drops an object onto the ground below it at a random offset, with optional random,
 * ground-aligned or player-facing rotation. A hit sets foundGround for 10 seconds. A miss calls
 * Place again after 0.2 seconds while foundGround is false or ignoreWaitForTime is set.
 */
using System;
using UnityEngine;

public class PlaceOnGroundRandom : MonoBehaviour {
	
	public bool alignToGround = false;
	public bool alignToPlayer = false;
	public bool rotoate90Degrees = false;
	public bool foundGround = false;
	public float distance = 10000.0f;
	
    public LayerMask layerMask = 11;
	
	public bool ignoreWaitForTime = false;
	
	private Vector3 offset = Vector3.zero;
	public Vector3 offsetMin = Vector3.zero;
	public Vector3 offsetMax = Vector3.zero;
	
	public bool randomlyRotate = true;
	
	void Start() {
		Place();
	}
		
	void OnEnable (){
		Place();
	}
	
	public void Place() {
		
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, distance, layerMask)) {
			foundGround = true;
			StartCoroutine(ResetFoundGround());
			// Each axis is drawn between offsetMin and offsetMax, and y is lowered by a quarter of
			// the local y scale. With scale y 2 and y bounds 0 and 1, y lands between -0.5 and
			// 0.5.
			offset = new Vector3(UnityEngine.Random.Range(offsetMin.x, offsetMax.x), UnityEngine.Random.Range(offsetMin.y - this.transform.localScale.y / 4.0f, offsetMax.y - this.transform.localScale.y / 4.0f), UnityEngine.Random.Range(offsetMin.z, offsetMax.z));
			this.transform.position = hit.point + offset;
			// Rotation steps run in order: alignToGround replaces the random angles, alignToPlayer
			// then puts in the player's yaw, and the 90-degree tilt comes last.
			if(randomlyRotate == true) {
				this.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(-360, 360), UnityEngine.Random.Range(-360, 360), UnityEngine.Random.Range(-360, 360));
			}
			if(alignToGround == true) {
				this.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			}
			if(alignToPlayer == true && GameManager.GetPlayer() != null) {
				Vector3 rotations = new Vector3( this.transform.eulerAngles.x, GameManager.GetPlayer().transform.eulerAngles.y, this.transform.eulerAngles.z);
				this.transform.eulerAngles = rotations;
			}
			if(rotoate90Degrees == true) {
				this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x - 90.0f, 
                                                     this.transform.localEulerAngles.y, 
                                                     this.transform.localEulerAngles.z);	
			}
			
		} else {
			StartCoroutine(WaitForPlaceOnGround());
		}
	}
	
	private System.Collections.IEnumerator ResetFoundGround () {
		yield return new WaitForSeconds(10.0f);
		foundGround = false;
 	}	

	 private System.Collections.IEnumerator WaitForPlaceOnGround () {
		yield return new WaitForSeconds(0.2f);
		
		if(foundGround == false || ignoreWaitForTime == true) {
			Place();	
		}
 	}
}

/*
 * Snaps an object to the ground below it. A downward raycast, limited by distance and layerMask,
 * gives a hit point and normal. The object moves to the hit point plus offset, its up axis turns
 * to the normal, and rotoate90Degrees tilts it a further -90 degrees about local x. This runs on
 * Start and each OnEnable, and a miss retries after 0.2 seconds.
 */
using UnityEngine;

public class PlaceOnGround : MonoBehaviour {
	
	public bool rotoate90Degrees = false;
	public bool placeAtGoPosition = false;
	public GameObject positionToPlace;
	
	public bool foundGround = false;
	public bool ignoreFoundGround = false;
	public float distance = 100000;
    public LayerMask layerMask = 1 << 0;
	public Vector3 offset = Vector3.zero;
	
	public bool waitForTime = true;
	
	void Start() {
		StartPlacement();
	}
	
	public void StartPlacement () {
		// The delayed path never consults placeAtGoPosition, so Place always uses the hit point.
		if(waitForTime) {
			// Unity will not start a coroutine on an inactive object, so delayed placement is
			// skipped then.
			if(this.gameObject.activeSelf == true) {
				StartCoroutine(Place());
			}	
		} else {
			if(placeAtGoPosition) {
				PlaceAtPosition();
			} else {
				JustPlace();
			}
		}
	}
		
	/// <summary>
	/// Unity calls OnEnable before Start, so the first activation places the object twice.
	/// </summary>
	void OnEnable (){
		StartPlacement();
	}

	private System.Collections.IEnumerator ResetFoundGround () {
		yield return new WaitForSeconds(10.0f);
		foundGround = false;
 	}	

	 private System.Collections.IEnumerator WaitForFindingPlaceAgain () {
		yield return new WaitForSeconds(0.2f);
		// Retries repeat every 0.2 seconds until foundGround is true, and keep going while
		// ignoreFoundGround is set.
		if(foundGround == false || ignoreFoundGround == true) {
			StartPlacement();
		}
 	}

	public void PlaceAtPosition() {
		
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast (this.transform.position, -Vector3.up, out hit, distance, layerMask)) {
			// The ray only proves that ground exists below; the position comes from
			// positionToPlace, not from the hit.
			this.transform.position = positionToPlace.transform.position + offset;		
			this.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			
			// Example: on flat ground the normal is up, FromToRotation gives no rotation, and
			// local x ends at -90, shown as 270.
			if(rotoate90Degrees == true) {
				this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x - 90.0f, 
                                                     this.transform.localEulerAngles.y, 
                                                     this.transform.localEulerAngles.z);	
			}
		} else {
			StartCoroutine(WaitForFindingPlaceAgain());
		}
	}
	
	public void JustPlace() {
		
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast (this.transform.position, -Vector3.up, out hit, distance, layerMask)) {
			this.transform.position = hit.point + offset;
			this.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			
			if(rotoate90Degrees == true) {
				this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x - 90.0f, 
                                                     this.transform.localEulerAngles.y, 
                                                     this.transform.localEulerAngles.z);	
			}
			
		} else {
			StartCoroutine(WaitForFindingPlaceAgain());
		}
	}
	
	private System.Collections.IEnumerator Place () {
		
		yield return new WaitForSeconds(0.02f);
		
		RaycastHit hit = new RaycastHit();

		if (Physics.Raycast (this.transform.position, -Vector3.up, out hit, distance, layerMask)) {
			this.transform.position = hit.point + offset;
			this.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			
			if(rotoate90Degrees == true) {
				this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x - 90.0f, 
                                                     this.transform.localEulerAngles.y, 
                                                     this.transform.localEulerAngles.z);	
			}
			
		} else {
			StartCoroutine(WaitForFindingPlaceAgain());
		}
	}
}

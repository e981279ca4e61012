using UnityEngine;

public class TerrainPager_ObjectsHandler : MonoBehaviour {
	
	public void DestroyTerrainObjects(){
		foreach (GameObject tempObj in GameObject.FindGameObjectsWithTag("CanDestroy")){
			Destroy(tempObj);
		}
	}
	
	public void ModifyTerrainObjectsState(bool setActive){
		
		if(setActive){
			// FindGameObjectsWithTag only returns active objects, so once objects are hidden this
			// search may no longer find them to show again.
			foreach (GameObject tempObj in GameObject.FindGameObjectsWithTag("CanDisable")){
				tempObj.SetActive(true);
			}
		}else if(!setActive){
			foreach (GameObject tempObj in GameObject.FindGameObjectsWithTag("CanDisable")){
				tempObj.SetActive(false);
			}
		}
		
	}
	
	void OnTriggerEnter(Collider collider){
		
		if(collider.gameObject.tag == "Player"){
			
			ModifyTerrainObjectsState(true);
			
		}
		
	}
	
	/// <summary>
	/// Leaving the zone hides the objects tagged CanDisable and destroys those tagged CanDestroy.
	/// Destroyed objects do not come back on re-entry.
	/// </summary>
	void OnTriggerExit(Collider collider){
		if(collider.gameObject.tag == "Player"){
			
			ModifyTerrainObjectsState(false);
			DestroyTerrainObjects();
			
		}
	}
	
}

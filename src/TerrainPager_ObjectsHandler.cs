/*
 * A trigger component. When a collider tagged Player leaves it, every active object tagged
 * CanDisable is deactivated and remembered, then every active object tagged CanDestroy is
 * destroyed. When Player enters, the remembered objects are reactivated. Both tag searches cover
 * the whole scene.
 */
using UnityEngine;

public class TerrainPager_ObjectsHandler : MonoBehaviour {
	
	public void DestroyTerrainObjects(){
		foreach (GameObject tempObj in GameObject.FindGameObjectsWithTag("CanDestroy")){
			Destroy(tempObj);
		}
	}
	
	// FindGameObjectsWithTag only returns active objects, so the objects hidden here are kept to
	// show them again.
	private GameObject[] hiddenObjects = new GameObject[0];

	public void ModifyTerrainObjectsState(bool setActive){
		
		if(setActive){
			// Before any exit has run, this is the empty initial array and nothing is shown.
			foreach (GameObject tempObj in hiddenObjects){
				tempObj.SetActive(true);
			}
		}else if(!setActive){
			hiddenObjects = GameObject.FindGameObjectsWithTag("CanDisable");
			foreach (GameObject tempObj in hiddenObjects){
				tempObj.SetActive(false);
			}
		}
		
	}
	
	void OnTriggerEnter(Collider collider){
		
		if(collider.gameObject.tag == "Player"){
			
			ModifyTerrainObjectsState(true);
			
		}
		
	}
	
	void OnTriggerExit(Collider collider){
		if(collider.gameObject.tag == "Player"){
			
			ModifyTerrainObjectsState(false);
			DestroyTerrainObjects();
			
		}
	}
	
}

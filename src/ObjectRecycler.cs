/*
 * Pools copies of one prefab so they can be reused instead of re-created. Objects are handed out
 * active and count as returned once the caller deactivates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


  public class ObjectRecycler
{
	private List<GameObject> objectList;
	private GameObject objectToRecycle;

	public ObjectRecycler(GameObject go, int totalObjectsAtStart) {
		//Creates an object pool of UnityEngine.GameObjects to recycle using objectList.
		this.objectList = new List<GameObject>(totalObjectsAtStart);
		this.objectToRecycle = go;
		for (int i = 0; i < totalObjectsAtStart; i++) {
			GameObject newObject =  UnityEngine.Object.Instantiate(go) as GameObject;
			newObject.gameObject.SetActive(false);
			this.objectList.Add(newObject);
		}
	}

	public GameObject nextFree {
		get {
			// Linear scan for the first inactive copy; with an empty pool or all copies active,
			// the pool grows by one.
			GameObject availableObject = this.objectList.Where(item => !item.activeSelf).FirstOrDefault();
			if (availableObject == null) {
				availableObject = UnityEngine.Object.Instantiate(this.objectToRecycle) as GameObject;
				this.objectList.Add(availableObject);
			}
			availableObject.SetActive(true);
			return availableObject;
		}
	}
}

using UnityEngine;

// A pool of copies of one prefab, made up front and kept inactive by an ObjectRecycler: a copy is
// free while it is inactive.
public class PoolingSystem<T> where T : Object {

	private ObjectRecycler recycler;

	public PoolingSystem(T prefab, int initialCount) {
		recycler = new ObjectRecycler(prefab as GameObject, initialCount);
	}

	// Hands out a free copy, made active; when none is free the pool grows by one.
	public T GetElement() {
		return recycler.nextFree as T;
	}

	// Takes a copy back: once deactivated it is free for the next GetElement.
	public void ReleaseElement(T element, bool deactivate) {
		if(deactivate) {
			(element as GameObject).SetActive(false);
		}
	}
}

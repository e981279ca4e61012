using UnityEngine;

// A pool of copies of one prefab.
public class PoolingSystem<T> {

	public PoolingSystem(T prefab, int initialCount) {
	}

	public void ReleaseElement(T element, bool flag) {
	}
}

using UnityEngine;

// Base of scene-wide managers. Instance returns the cached T, else the scene's T, else a new one.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			// A destroyed instance compares equal to null, so it is looked up again.
			if(instance == null) {
				// Also finds a T whose Awake is running, as the engine registers it first.
				Object[] found = FindObjectsOfType(typeof(T));
				if(found != null && found.Length > 0) {
					instance = (T)found[0];
				} else {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}

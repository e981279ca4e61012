/*
 * Keeps its object alive across scene loads and exposes the public isDemo flag.
 */
using UnityEngine;

public class PersistentData : MonoBehaviour {

	public bool isDemo;
	
	void Awake() {
        DontDestroyOnLoad(this.gameObject);
    }

	public bool IsDemo() {
		return isDemo;
	}
}

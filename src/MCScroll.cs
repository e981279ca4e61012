using UnityEngine;

// On "MasterCamera" beside MasterCamera: zoom limits and camera mode switching.
public class MCScroll : MonoBehaviour {

	public bool enableWheelScrolling;
	public float LimitInner;
	public float LimitOuter;

	public void ToggleCamModes() {
	}
}

using UnityEngine;

// On the player; turned off on ramps.
public class HoverStabilizer : MonoBehaviour {
}

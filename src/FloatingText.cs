using UnityEngine;

// Floating text driven by FloatingTextDriver.
public class FloatingText : MonoBehaviour {
}

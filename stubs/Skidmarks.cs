// Stand-in for Skidmarks, the skid-mark mesh renderer: nothing is drawn; it holds the mark width.
using UnityEngine;

public class Skidmarks : MonoBehaviour {
	public float markWidth = 0.5f;
}

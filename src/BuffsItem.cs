using UnityEngine;

// On the buff-icon prefab: one running buff and its countdown.
public class BuffsItem : MonoBehaviour {

	public float timeToDisplay;
	public string description;
	public string title;
	public string spriteIcon;
	public Color bgColor;
	public Utils.BuffNames bName;

	public void StartBuffCountdown() {
	}
}

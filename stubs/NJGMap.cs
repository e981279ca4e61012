// Stand-in for NJGMap, the minimap: nothing is drawn; GenerateMap only counts the redraws asked for.
using UnityEngine;

public class NJGMap : MonoBehaviour {
	public static NJGMap instance;
	public int mapsGenerated;

	void Awake() {
		instance = this;
	}

	public void GenerateMap() {
		mapsGenerated++;
	}
}

using UnityEngine;

// One trinket type a sled costs and how many of it.
[System.Serializable]
public class VehicleTrinketCost {

	public Utils.COLLECTIBLEITEMNAMES trinketName;
	public int numberOfTrinkets;
}

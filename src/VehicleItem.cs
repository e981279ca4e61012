/*
 * A plain serializable record of one sled's tuning values, its regeneration and rocket flags, and
 * its costs; it has no behavior, and trinketCost starts as an empty list rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

// Stats and price of one sled.
[System.Serializable]
public class VehicleItem {

	public Utils.VehicleNames vName;
	public float terrainDrag;
	public float damageResistance;
	public float rocketPower;
	public float steeringSensitivity;
	public float fuelTankSize;
	public bool canRegenerateHealth;
	public bool canUseRockets;
	public int coinCost;
	public List<VehicleTrinketCost> trinketCost = new List<VehicleTrinketCost>();
}

using UnityEngine;

// On "VehiclesHandler": the sled catalogue (set in the inspector) and the equipped sled, kept in
// step with the player's saved one.
public class VehiclesHandler : MonoBehaviour {

	public Utils.VehicleNames equippedVehicleName;
	public VehicleItem[] vehicles = new VehicleItem[0];

	void Awake() {
		equippedVehicleName = Utils.GetEquippedVehicleName();
	}

	public Utils.VehicleNames GetEquippedVehicleName() {
		return equippedVehicleName;
	}

	public void SetEquippedVehicle(Utils.VehicleNames vehicle) {
		equippedVehicleName = vehicle;
		Utils.SetEquippedVehicle(vehicle, Utils.GetCurrentPlayerID());
	}

	public VehicleItem GetVehicle(Utils.VehicleNames vehicle) {
		foreach(VehicleItem v in vehicles) {
			if(v.vName == vehicle) {
				return v;
			}
		}
		Debug.Log("No vehicle item for " + vehicle.ToString());
		return new VehicleItem { vName = vehicle };
	}

	// The coins, then each trinket the sled costs, e.g. "5000 + 2 Happy Rocks".
	public string GetVehicelCostForLabel(Utils.VehicleNames vehicle) {
		VehicleItem vi = GetVehicle(vehicle);
		string label = vi.coinCost.ToString();
		foreach(VehicleTrinketCost vt in vi.trinketCost) {
			label += " + " + vt.numberOfTrinkets + " " + Utils.GetTrinketDisplayName(vt.trinketName, vt.numberOfTrinkets > 1);
		}
		return label;
	}
}

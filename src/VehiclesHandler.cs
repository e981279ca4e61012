using UnityEngine;

// On "VehiclesHandler": the sleds and which one is equipped.
public class VehiclesHandler : MonoBehaviour {

	public Utils.VehicleNames equippedVehicleName;

	public Utils.VehicleNames GetEquippedVehicleName() {
		return default(Utils.VehicleNames);
	}

	public void SetEquippedVehicle(Utils.VehicleNames vehicle) {
	}

	// Never null.
	public VehicleItem GetVehicle(Utils.VehicleNames vehicle) {
		VehicleItem vi = new VehicleItem();
		vi.vName = vehicle;
		return vi;
	}

	public string GetVehicelCostForLabel(Utils.VehicleNames vehicle) {
		return string.Empty;
	}
}

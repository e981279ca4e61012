using UnityEngine;

// On "SpinMiniGameHandler": the spin bonus of a jump.
public class SpinMiniGameHandler : MonoBehaviour {

	public void ResetSpinGame() {
	}

	public void DoSpinBonus() {
	}
}

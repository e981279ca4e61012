using UnityEngine;

// An enemy's health, found by name by PlayerAttack.
public class EnemyHealth : MonoBehaviour {

	public void AdjustCurrentHealth(int amount) {
	}
}

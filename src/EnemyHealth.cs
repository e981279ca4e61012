using UnityEngine;

// An enemy's health, found by name by PlayerAttack; kept like the player's (PlayerHealth).
public class EnemyHealth : MonoBehaviour {

	public int maxHealth = 100;
	public int curHealth = 100;

	// Clamps health to 0 to maxHealth after the change.
	public void AdjustCurrentHealth(int adj) {
		curHealth += adj;

		if(curHealth < 1) {
			curHealth = 0;
		}

		if(curHealth > maxHealth) {
			curHealth = maxHealth;
		}
	}
}

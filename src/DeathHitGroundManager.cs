using UnityEngine;

// On "DeathHitGroundManager": counts the bones broken after death.
public class DeathHitGroundManager : MonoBehaviour {

	public int bonesBroken;
}

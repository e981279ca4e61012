using UnityEngine;

// On "DeathHitGroundManager": counts the bones the ragdoll breaks, one a hard hit (a sudden loss
// of speed), and shows the count.
public class DeathHitGroundManager : MonoBehaviour {

	public int bonesBroken;
	public float speedLossToBreak = 3f;

	private float lastSpeed;

	void Update() {
		GameObject ragDoll = GameManager.GetRagDoll();
		if(ragDoll == null || ragDoll.rigidbody == null) {
			return;
		}
		float speed = ragDoll.rigidbody.velocity.magnitude;
		if(lastSpeed - speed > speedLossToBreak) {
			bonesBroken++;
			GameManager.GetGameUI().lblBrokenBones.text = bonesBroken.ToString();
		}
		lastSpeed = speed;
	}
}

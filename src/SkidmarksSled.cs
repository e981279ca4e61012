using UnityEngine;

// On the ragdoll: while the body it follows slides along the ground, the slide sound plays.
public class SkidmarksSled : MonoBehaviour {

	public GameObject player;
	public float slideSpeed = 1f;

	private Rigidbody body;

	public void ConfigureRigidbody() {
		body = player.rigidbody;
	}

	void Update() {
		if(body == null) {
			return;
		}
		bool sliding = body.velocity.magnitude > slideSpeed && Physics.Raycast(player.transform.position, Vector3.down, 2f, 1);
		AudioSource slide = GameManager.GetAudioRagDollSlide();
		if(sliding && !slide.isPlaying) {
			slide.Play();
		} else if(!sliding && slide.isPlaying) {
			slide.Pause();
		}
	}
}

using UnityEngine;

// Beside an AudioSource: plays a random clip of its list, or a chosen one.
public class RandomAudioGenerator : MonoBehaviour {

	public AudioClip[] clips = new AudioClip[0];
	public float pitchMin = 1f;
	public float pitchMax = 1f;

	public bool IsPlaying() {
		return audio.isPlaying;
	}

	public void StopPlaying() {
		audio.Stop();
	}

	// Plays a random clip with the chance given, in percent.
	public void PlayAudio(float chance = 100f) {
		if(clips.Length == 0 || Random.Range(0f, 100f) >= chance) {
			return;
		}
		audio.clip = clips[Random.Range(0, clips.Length)];
		audio.pitch = Random.Range(pitchMin, pitchMax);
		audio.Play();
	}

	// A one shot plays over what is playing; otherwise the clip becomes the source's own.
	public void PlayAudioSpecific(bool oneShot, int clipIndex, float minPitch = 1f, float maxPitch = 1f, bool loop = false, float minVolume = 1f, float maxVolume = 1f) {
		AudioClip clip = clips[clipIndex];
		audio.pitch = Random.Range(minPitch, maxPitch);
		audio.volume = Random.Range(minVolume, maxVolume);
		if(oneShot) {
			audio.PlayOneShot(clip);
		} else {
			audio.clip = clip;
			audio.loop = loop;
			audio.Play();
		}
	}
}

using UnityEngine;

// On the audio objects: plays random or chosen clips through the AudioSource.
public class RandomAudioGenerator : MonoBehaviour {

	public float pitchMin;
	public float pitchMax;

	public bool IsPlaying() {
		return false;
	}

	public void StopPlaying() {
	}

	// chance in percent.
	public void PlayAudio(float chance = 100f) {
	}

	public void PlayAudioSpecific(bool flag, int clipIndex, float minPitch = 1f, float maxPitch = 1f, bool loop = false, float minVolume = 1f, float maxVolume = 1f) {
	}
}

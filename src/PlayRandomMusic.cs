/*
 * Asks the RandomAudioGenerator on Audio_MusicHandler to play with chanceToPlayMusic. This happens
 * on Awake when playOnAwake is set and whenever a Player-tagged collider enters. With loop set,
 * ForceStart repeats every 5 scaled seconds.
 */
using System;
using UnityEngine;

[AddComponentMenu("Lurk/Play Random Music")]
public class PlayRandomMusic : MonoBehaviour {
	
	public RandomAudioGenerator audioMusic;
	public bool playOnAwake;
	public bool loop;
	public float chanceToPlayMusic = 1.0f;
	
	void Awake() {
		audioMusic = GameObject.Find("Audio_MusicHandler").GetComponent<RandomAudioGenerator>();
		if(playOnAwake) {
			ForceStart();
		}
	}

	void ForceStart() {
		audioMusic.PlayAudio(chanceToPlayMusic);
		if(loop) {
			StartCoroutine(StartPlayingAgain());
		}
	}
	
	private System.Collections.IEnumerator StartPlayingAgain() {
		yield return new WaitForSeconds(5.0f);
		ForceStart();
	}		
		
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			audioMusic.PlayAudio(chanceToPlayMusic);
		}
	}
}

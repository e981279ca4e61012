/*
 * Freezes and resumes gameplay. Pausing sets Time.timeScale to 0 and plays the pause sound. It
 * then disables every enabled Animation and pauses every playing AudioSource except the one on
 * Ngui_Shop, and records both in lists. Resuming sets timeScale to 1, plays the unpause sound and,
 * one frame later, re-enables the recorded animations and calls Play on the recorded sources.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PauseHandler : MonoBehaviour {
	
	private bool pauseGame = false;
	private List<Animation> animationComponents = new List<Animation>();
	private List<AudioSource> audioSourceComponents = new List<AudioSource>();
	
	public bool IsGamePaused() {
		return pauseGame;
	}

	public void PauseGame(bool pause) {
		if(pause) {
			// Nothing happens when time is already stopped or a pause is active, so repeated calls
			// neither replay the sound nor overwrite the recorded lists.
			if(Time.timeScale != 0f && !IsGamePaused()) {
				pauseGame = true;
				if (GameManager.GetAudioPause() != null) {
					GameManager.GetAudioPause().audio.PlayOneShot(GameManager.GetAudioPause().audio.clip);
				}
				Time.timeScale = 0;
				pauseGame = true;
				StartCoroutine(PauseNow(true));
			}
		} else {
			pauseGame = false;
			if (GameManager.GetAudioUnpause() != null) {
				GameManager.GetAudioUnpause().audio.PlayOneShot(GameManager.GetAudioUnpause().audio.clip);
			}
			Time.timeScale = 1;
			// Unity's bool test on a component is false once it is destroyed, so the coroutine is
			// only started on a live component.
			if(this) {
				StartCoroutine(PauseNow(false));
			}
		}
	}

	private System.Collections.IEnumerator PauseNow(bool pause) {
		Time.timeScale = pause ? 0 : 1;
		if(pause) {
			UnityEngine.Object[] objects = FindObjectsOfType(typeof(UnityEngine.Animation));
			
			animationComponents = new List<Animation>();
			foreach(UnityEngine.Object obj in objects) {
				Animation anim = (Animation) obj;
				if(anim != null && anim.enabled == true) {
					animationComponents.Add(anim);
					anim.enabled = false;
				}
			}
			objects = FindObjectsOfType(typeof(UnityEngine.AudioSource));
			audioSourceComponents = new List<AudioSource>();
			foreach(UnityEngine.Object obj in objects) {
				AudioSource source = (AudioSource) obj;
				if(source != null && source.enabled == true && source.isPlaying == true && source.gameObject.name != "Ngui_Shop")  {
					audioSourceComponents.Add(source);
					source.Pause();
				}
			}
		} else {
			// Waiting one frame lets a pause requested in the meantime win; the check below then
			// leaves everything stopped.
			yield return 0;
			if(!IsGamePaused() && animationComponents != null && audioSourceComponents != null) {
				if(animationComponents.Count > 0) {
					foreach(Animation anim in animationComponents) {
						if(anim != null) {
							anim.enabled = true;
						}
					}
				}
				if(audioSourceComponents.Count > 0) {
					foreach(AudioSource source in audioSourceComponents) {
						if(source != null) {
							source.Play();
						}
					}
				}
				// Clearing the list makes a second resume restore no animations; the audio list is
				// kept. A pause in between keeps the list it recorded.
				animationComponents = null;
			}
		}
	}
}

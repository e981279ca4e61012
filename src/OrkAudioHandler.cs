/*
 * Plays a randomly picked attack clip with per-clip pitch and volume ranges, unless the game is
 * paused or a percentage roll fails.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class OrkAudioHandler : MonoBehaviour {

	public AudioClip[] orkAttacks;

	public float[] pitches_low;
	public float[] pitches_high;
	public float[] volume;
	public int chanceToPlay = 100;
	private int timesPlayed = 0;

	public void PlaySound_Orc () {
		if(!GameManager.GetPauseHandler().IsGamePaused()){
			// GET RANDOM CHANCE TO PLAY
			if (Random.Range(0, 100) < chanceToPlay)
			{
				// PLAY SOUND
				timesPlayed++;

				int index = Random.Range(0, orkAttacks.Length);
				// The pitch and volume arrays are read at the clip's index, so each needs at least
				// as many entries as orkAttacks.
				float pitch = Random.Range(pitches_low[index], pitches_high[index]);
				float vol = Random.Range(volume[index], 1f);


				audio.clip = orkAttacks[index];
				audio.pitch = pitch;
				if (vol > GameManager.GetVolumeSfx())
				{
					vol = GameManager.GetVolumeSfx();
				}
				audio.volume = vol;
				audio.PlayOneShot(orkAttacks[index]);
			}
		}
	}
}

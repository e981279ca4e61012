/*
 * Pauses the music when the game pauses and resumes it on unpause. isPaused makes Pause and Play
 * run only on a change of state, not every frame.
 */
using UnityEngine;

public class Audio_AmbientMusic : MonoBehaviour {

	#region Private Members
	
	bool isPaused;
	
	#endregion
	
	private void Update()
	{
		if(isPaused == false)
		{
			if(GameManager.GetPauseHandler().IsGamePaused() == true)
			{
				isPaused = true;
				this.audio.Pause();
			}			
		}
		else
		{
			if(GameManager.GetPauseHandler().IsGamePaused() == false)
			{
				isPaused = false;
				this.audio.Play();
			}
		}		

	}
}

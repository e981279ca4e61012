/*
 * Plays a random quit sound, then closes the application once the clip ends.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_Quit : MonoBehaviour 
{
	public GameObject pnlPlay;
	public GameObject pnlQuit;
	public GameObject pnlBack;
	public AudioClip[] quitClips;
	
	public void PressQuit()
	{
		//Play some sound and delay the quit
		int i = Random.Range( 0, quitClips.Length );
		audio.clip = quitClips[i];
		audio.Play();
		// The delay equals the clip's length; a 2.5-second clip delays Application.Quit by 2.5
		// seconds.
		StartCoroutine(QuitGame(audio.clip.length));
	}
	
	IEnumerator QuitGame(float Time)
	{
        yield return new WaitForSeconds(Time);
        // In the editor or web player only a message is logged, and Application.Quit is still
        // called.
        if (Application.platform == RuntimePlatform.WindowsEditor) Debug.Log("Cannot quit debug mode, press stop instead");
        if (Application.platform == RuntimePlatform.WindowsWebPlayer) Debug.Log("Cannot quit web player");
        Application.Quit();
	}
	
	public void PressBack()
	{
		pnlQuit.SetActive(false);
		pnlBack.SetActive(true);
		pnlPlay.SetActive(true);
	}
}

using UnityEngine;

public class MainMenu_Back : MonoBehaviour 
{
	public GameObject pnlLoad;
	public GameObject pnlLogo;
	public GameObject pnlNewOrLoad;
	public GameObject pnlPlay;
	public GameObject pnlBack;
	public GameObject pnlQuit;

    public GameObject pnlStory;
	
    /// <summary>
    /// Only the first active panel in this order is handled: Play, Load, NewOrLoad, Story. If none
    /// is active nothing changes.
    /// </summary>
    public void PressBack()                                                             // If Back is clicked then it checks for other panels and closes them to
    {                                                                                   // return the main menu control panel (Second Screen)
        // Leaving Play returns to the screen with Quit shown and Back hidden.
        if (pnlPlay.activeSelf)
        {
		    pnlPlay.SetActive(false);
		    pnlQuit.SetActive(true);
		    pnlBack.SetActive(false);      
        }

        else if (pnlLoad.activeSelf)
        {
		    pnlNewOrLoad.SetActive(true);
		    pnlLoad.SetActive(false);
        }

        else if (pnlNewOrLoad.activeSelf)
        {
		    pnlPlay.SetActive(true);
		    pnlNewOrLoad.SetActive(false);
        }

        else if (pnlStory.activeSelf)
        {
            // Story hides the logo while open, so both Play and the logo are restored here.
            pnlStory.SetActive(false);
            pnlPlay.SetActive(true);
            pnlLogo.SetActive(true);
        }

	}
}

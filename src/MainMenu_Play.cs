using UnityEngine;

public class MainMenu_Play : MonoBehaviour 
{
	public GameObject pnlNewOrLoad;
	public GameObject pnlPlay; 

    /// <summary>
    /// Hiding Play and showing NewOrLoad is the step PressBack undoes from its NewOrLoad branch.
    /// </summary>
    public void PressPlay()                                                         // This function closes the Play Panel
    {                                                                               // and opens up a New Game or Load Game Panel for the player.
	    pnlPlay.SetActive(false);
        pnlNewOrLoad.SetActive(true);
    }
}

/*
 * From Start, polls each frame until the menu scene can be loaded and then shows btnContinue. A
 * press hides the button and asks SceneSwitcher to load the menu.
 */
using UnityEngine;
using System.Collections;

public class EnableContinueOnLoad : MonoBehaviour {
    public GameObject btnContinue;


    void Start()
    {
        StartCoroutine(WaitToEnableContinueButton());
    }

    IEnumerator WaitToEnableContinueButton()
    {
        while(!Application.CanStreamedLevelBeLoaded(Utils.GetSceneName(Utils.GAMESCENES.MENU)))
        {
            yield return null;
        }
        btnContinue.SetActive(true);
    }

    public void OnPress_LoadMenu()
    {
		btnContinue.SetActive(false);
        SceneSwitcher.instance.LoadLevel(Utils.GAMESCENES.MENU);
    }
}

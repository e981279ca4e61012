/*
 * Enabling this object pauses the game, and disabling it calls the game UI's display-shop click
 * handler.
 */
using UnityEngine;

public class PauseOnEnableOrDisable : MonoBehaviour {

        void OnEnable () {
				GameManager.GetPauseHandler().PauseGame(true);
        }
		
        void OnDisable () {
				GameManager.GetGameUI().OnClick_DisplayShop();
        }
		
}

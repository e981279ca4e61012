/*
 * Stores "false" under tutPinch, saves preferences, then hides this object.
 */
using UnityEngine;

public class DisableThisObject : MonoBehaviour {

    public void DisableNow()
    {
        PlayerPrefs.SetString("tutPinch", "false");
        PlayerPrefs.Save();
        gameObject.SetActive(false);
    }
}

/*
 * timeToWait seconds after Start, unlocks the KONGREGATEHERO achievement if the player movement
 * exists and is not dying. With the default of 300, that is five minutes.
 */
using UnityEngine;
using System.Collections;

public class DoLater : MonoBehaviour {

    public GameObject go;
    public float timeToWait = 300;

    private void Start()
    {
        StartCoroutine(MyDelay());
    }

    IEnumerator MyDelay()
    {
        yield return new WaitForSeconds(timeToWait);
        if (GameManager.GetPlayerMovement() != null)
        {
            if( !GameManager.GetPlayerMovement().isDying)
                GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.KONGREGATEHERO, false);
        }
    }
}

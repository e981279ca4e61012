/*
 * Destroys its GameObject once Utils.IsDistanceTooFar reports it beyond distanceFromPlayer from
 * the ragdoll, checking at most once every five seconds.
 */
using UnityEngine;
using System.Collections;

public class DisableOrDestroyOnDistance : MonoBehaviour
{
    private bool canCheckDistance = true;
    public float distanceFromPlayer = 200;

    void Update()
    {
        if(canCheckDistance)
        {
            // Cleared before the check so later frames skip it until ResetCanCheckDistance sets it
            // again.
            canCheckDistance = false;
            if(Utils.IsDistanceTooFar(GameManager.GetRagDoll().transform.position, this.gameObject.transform.position, distanceFromPlayer))
            {
                Destroy(gameObject);
            }
            StartCoroutine(ResetCanCheckDistance());
        }
    }


    IEnumerator ResetCanCheckDistance()
    {
        yield return new WaitForSeconds(5.0f);
        canCheckDistance = true;
    }
}

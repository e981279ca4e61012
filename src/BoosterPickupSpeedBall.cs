/*
 * A speed pickup that caches the player's movement component once a player exists. On a magnet
 * trigger it pushes the player along their current velocity, scaled by its random size of 1 or 2,
 * then plays a sound and returns to its blue-ball pool.
 */
using System;
using System.Collections;
using UnityEngine;

public class BoosterPickupSpeedBall : MonoBehaviour
{
	#region Private Members

    private PlayerMovement pMove;

    private int size = 1;

	#endregion
	
	private void Awake()
    {
        StartCoroutine(AssignObjects());

        size = UnityEngine.Random.Range(1, 3);
        transform.localScale = Vector3.one * size;
    }

    private IEnumerator AssignObjects()
    {
        while(GameManager.GetPlayer() == null)
        {
            yield return null;
        }

        // pMove stays null until a player exists; collecting relies on this having run first.
        pMove = GameManager.GetPlayer().GetComponent<PlayerMovement>();
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Magnet")
        {
            CollectSpeedBoost();
        }
    }

    private void CollectSpeedBoost()
    {
        // The force follows the current velocity, so a stationary player gets none. A velocity of
        // (0,0,5) at size 2 adds (0,0,100000).
        pMove.transform.rigidbody.AddForce(pMove.transform.rigidbody.velocity * 10000.0f * size);

        GameManager.GetAudioSFX().PlayAudioSpecific(true, 10, 0.9f, 1.2f, false, 1.0f, 1.0f);
        GameManager.GetPoolingHandler().GetPooledList(PoolingHandler.GONAME.BALLSBLUE).ReleaseElement(this.gameObject, true);
    }
}

/*
 * A health pickup with a random size from 1 to 4, shown as its scale. When the player's magnet
 * trigger touches it, it hands that size to the health bar, plays a sound and returns itself to
 * its red-ball pool.
 */
using System;
using System.Collections;
using UnityEngine;

public class BoosterPickupHealthBall : MonoBehaviour
{
    #region Private members

    private int size = 1;

    #endregion

    private void Awake()
    {
        StartCoroutine(AssignObjects());

        // The integer Range excludes 5, so size is 1–4 and scale matches it.
        size = UnityEngine.Random.Range(1, 5);
        transform.localScale = Vector3.one * size;
    }

    private IEnumerator AssignObjects()
    {
        while (GameManager.GetPlayer() == null)
        {
            yield return null;
        }
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Magnet")
        {
            CollectHealthBall();
        }
    }

    private void CollectHealthBall()
    {
        GameManager.GetOrkHPBarHandler().ConsumeHealthBall(size);
        GameManager.GetAudioSFX().PlayAudioSpecific(true, 11, 0.9f, 1.2f, false, 1.0f, 1.0f);
        // Released to the pool rather than destroyed.
        GameManager.GetPoolingHandler().GetPooledList(PoolingHandler.GONAME.BALLSRED).ReleaseElement(this.gameObject, true);
    }
}

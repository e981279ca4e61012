/*
 * Pushes the player forward along their current velocity, scaled by a random factor, when the
 * collider tagged "Magnet" enters this trigger, and plays a sound.
 */
using UnityEngine;

public class RampBoost : MonoBehaviour {

    public float randomMin = 1;
    public float randomMax = 3;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Magnet")
        {
            CollectSpeedBoost();
        }
    }

    private void CollectSpeedBoost()
    {
        float randomTap = Random.Range(randomMin, randomMax);
        // Force is velocity times 10000 times the factor, e.g. velocity (0,0,20) with factor 2
        // gives (0,0,400000).
        GameManager.GetPlayerMovement().transform.rigidbody.AddForce(GameManager.GetPlayerMovement().transform.rigidbody.velocity * 10000f * randomTap);
        GameManager.GetAudioSFX().PlayAudioSpecific(true, 10, 0.9f, 1.2f);
    }
}

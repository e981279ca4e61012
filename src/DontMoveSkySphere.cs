/*
 * Keeps this sky object at the player's position, or at the ragdoll's when there is no player.
 * Both are looked up from GameManager only while neither is set.
 */
using UnityEngine;

public class DontMoveSkySphere : MonoBehaviour
{
    public GameObject player;
    public GameObject playerRagdoll;

    void Update()
    {
        if (player != null || playerRagdoll != null)
        {
            if (playerRagdoll != null)
            {
                transform.position = playerRagdoll.transform.position;
            }

            // Checked after the ragdoll, so the player's position wins when both exist.
            if (player != null)
            {
                transform.position = player.transform.position;
            }
        }
        else //player and ragdoll are null
        {
            // Runs only while both are null, so once either is found the other is never fetched
            // here.
            AssignPlayer();
            AssignRagdoll();
        }
    }

    private void AssignPlayer()
    {
        if (GameManager.GetPlayer() != null)
            player = GameManager.GetPlayer();
    }

    private void AssignRagdoll()
    {
        if (GameManager.GetRagDoll() != null)
            playerRagdoll = GameManager.GetRagDoll();
    }
}

/*
 * While a collider tagged Player is inside this trigger, the player movement object's
 * HoverStabilizer is turned off, and it is turned back on when the collider leaves. Nothing
 * happens when GameManager has no player movement.
 */
using UnityEngine;

public class DisableVehiclePhysicsForRamp : MonoBehaviour {


  

    void OnTriggerEnter(Collider other)
    {
    
        if (other.gameObject.tag == "Player" && GameManager.GetPlayerMovement() != null)
        {
            GameManager.GetPlayerMovement().gameObject.GetComponent<HoverStabilizer>().enabled = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
  
        if (other.gameObject.tag == "Player" && GameManager.GetPlayerMovement() != null)
        {
            GameManager.GetPlayerMovement().gameObject.GetComponent<HoverStabilizer>().enabled = true;
        }

    }


}

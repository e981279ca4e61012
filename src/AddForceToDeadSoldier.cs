using UnityEngine;

public class AddForceToDeadSoldier : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // A single push of 10 units along world forward when the object starts.
        rigidbody.AddForce(Vector3.forward * 10);
    }
}

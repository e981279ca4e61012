/*
 * After timeBeforeDisableRagdoll seconds, removes every Joint and then every Rigidbody from this
 * object and its active children. The delay starts in Awake only when disableRagDollAfterTime is
 * set.
 */
using UnityEngine;
using System.Collections;

public class DisableRagdollAfterTime : MonoBehaviour {

    public bool disableRagDollAfterTime = true;
    public float timeBeforeDisableRagdoll = 10f;

    void Awake()
    {
        if (disableRagDollAfterTime)
        {
            StartCoroutine(DisableRagdoll());
        }
    }

    IEnumerator DisableRagdoll()
    {
        yield return new WaitForSeconds(timeBeforeDisableRagdoll);
        // disable the physics for this ragdoll 
        Joint[] joints = gameObject.GetComponentsInChildren<Joint>();
        foreach (Joint j in joints)
        {
            Destroy(j);
        }

        // GetComponentsInChildren also returns this object's own components, so the root body is
        // removed too.
        Rigidbody[] rigidBodies = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidBodies)
        {
            Destroy(r);
        }
    }
}

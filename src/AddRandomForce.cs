/*
 * Pushes a rigidbody every frame with a random force, or with a random relative torque plus an
 * explosion force. It draws new random values every timeBetweenForceChange seconds.
 */
using UnityEngine;
using System.Collections;

public class AddRandomForce : MonoBehaviour
{

    float x;
    float y;
    float z;

    public bool addRelativeTorque = false;

    public float minForceUp = 2;
    public float maxForceUp = 20;
    public float maxForce = 50;   //negative max force is .GT(maxForce - maxforce - maxforce))
    public float timeBetweenForceChange = 5;
    public float explosionForce = 10;
    public float explosionRadius = 4;


    // Use this for initialization
    void Awake()
    {
        // maxForce - maxForce - maxForce equals -maxForce, so with 50 the x and z values fall
        // between -50 and 50.
        x = Random.Range(maxForce - maxForce - maxForce, maxForce);
        y = Random.Range(minForceUp, maxForceUp);
        z = Random.Range(maxForce - maxForce - maxForce, maxForce);

        StartCoroutine(ChangeForce());
    }

    IEnumerator ChangeForce()
    {
        yield return new WaitForSeconds(timeBetweenForceChange);
        // Calling Awake again draws new values and starts a fresh coroutine, so the change repeats
        // for as long as the coroutine keeps running.
        Awake();
    }

    // Update is called once per frame
    void Update()
    {
        if (addRelativeTorque)
        {
            rigidbody.AddRelativeTorque(x, y, z);
            rigidbody.AddExplosionForce(explosionForce, transform.position - Vector3.back, explosionRadius);
        }
        else
        {
            rigidbody.AddForce(x, y, z);
        }
    }
}

using UnityEngine;

public class EnemyAI : MonoBehaviour {
    // Reference to the character's current Target
    public Transform target;

    // Speed of movement
    public int moveSpeed;

    // Speed of rotation
    public int rotationSpeed;

    // Reference to our local Transform
    private Transform myTransform;

    private void Awake()
    {
        // cache our transform
        myTransform = this.transform;
    }

	// Use this for initialization
	void Start () {
        // Without an object tagged Player there is no target, and Update does nothing.
        GameObject go = GameObject.FindGameObjectWithTag("Player");

        if (go != null)
        {
            target = go.transform;
        }
        }

    // Update is called once per frame
    private void Update()
    {
        if (target == null)
        {
            return;
        }

        // Debug-draw our character's target
        Debug.DrawLine(target.position, myTransform.position, Color.yellow);

        // turns the character's facing vector towards our Target
        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);

        // Proceeds to Move in the direction of our Target in real-time.
        myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
    }
}

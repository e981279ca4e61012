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
        // Assumes an object tagged Player exists at Start; otherwise go is null here.
        GameObject go = GameObject.FindGameObjectWithTag("Player");

        target = go.transform;
        }

    // Update is called once per frame
    private void Update()
    {
        // Debug-draw our character's target
        Debug.DrawLine(target.position, myTransform.position, Color.yellow);

        // turns the character's facing vector towards our Target
        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);

        // Proceeds to Move in the direction of our Target in real-time.
        myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
    }
}

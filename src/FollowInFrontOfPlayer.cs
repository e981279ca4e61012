/*
 * While the player moves faster than 15, keeps this companion ahead of the player along world z,
 * easing toward the ground. Ten seconds after the player passes speed 20, it drops a treasureChest
 * where it stands. Awake polls each frame until GameManager has a player; Update does nothing
 * before that.
 */
using UnityEngine;
using System.Collections;

public class FollowInFrontOfPlayer : MonoBehaviour
{
    public PlayerMovement pMove;

    private void Awake()
    {
        StartCoroutine(AssignPlayer());
    }

    IEnumerator AssignPlayer()
    {
        while(GameManager.GetPlayer() == null)
        {
            yield return null;
        }
        pMove = GameManager.GetPlayer().GetComponent<PlayerMovement>();
    }

    public GameObject treasureChest;
    private bool isDroppingTreasure = false;

    void Update()
    {
        if (pMove != null)
        {
            // isDroppingTreasure is cleared only when the chest spawns, so one chest is pending at
            // a time, and a chest keeps dropping every ten seconds while speed stays above 20.
            if (!isDroppingTreasure && pMove.curVel > 20)
            {
                isDroppingTreasure = true;
                StartCoroutine(DropTreasureChest());
            }


            if (pMove.curVel > 15)
            {
                FollowPlayer();
            }
            else
            {
            }
        }
    }


    IEnumerator DropTreasureChest()
    {
        yield return new WaitForSeconds(10);
        MakeNewTreasureChest();
    }

    public void MakeNewTreasureChest()
    {
        GameObject go = (GameObject)Instantiate(treasureChest, transform.position, Quaternion.identity);
        isDroppingTreasure = false;
    }

    

    // this is how far away you want the Chewie to be from the player
    public float distanceFromPlayer = 20.0f;
    private void FollowPlayer()
    {
        // Rebuilt from the player each frame, so the lerps do not build up over frames. With lerpX
        // 2 at 60 fps, x moves about 3% of the way toward the ground point.
        Vector3 followPos = new Vector3(pMove.transform.position.x, pMove.transform.position.y, pMove.transform.position.z + distanceFromPlayer);
        Vector3 newPos = PlaceOnGround();

        followPos.x = Mathf.Lerp(followPos.x, newPos.x, Time.deltaTime * lerpX);
        followPos.y = Mathf.Lerp(followPos.y, newPos.y, Time.deltaTime * lerpY);
        followPos.z = Mathf.Lerp(followPos.z, newPos.z, Time.deltaTime * lerpZ);
        transform.position = followPos;
    }

    public LayerMask layerMask; //make sure we aren't in this layer
	public float distance = 10000.0f; // use default ray length of 10000
	public Vector3 offset = Vector3.zero;
	public float lerpRotation = 2.0f;
    public float lerpX = 2.0f;
    public float lerpY = 2.0f;
    public float lerpZ = 2.0f;

	public Vector3 PlaceOnGround()
    {
		RaycastHit hit;
		hit = new RaycastHit ();

        // Casts straight down first, then straight up, both limited to layerMask. A hit also eases
        // the rotation toward the surface normal.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, distance, layerMask) ||
			Physics.Raycast(transform.position, Vector3.up, out hit, distance, layerMask))

		{
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.FromToRotation(Vector3.up, hit.normal), Time.deltaTime * lerpRotation);
		}
		else
		{
			// When neither ray hits, the companion's own position is the target, not the origin.
			return transform.position;
		}
		return hit.point + offset;
	}

}

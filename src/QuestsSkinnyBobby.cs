/*
 * Moves the quest giver character into place ahead of the player. After the player exists and five
 * seconds pass, it picks a random target in front of the player, with the spread growing as the
 * quest number rises. It jumps there and faces the player once the player comes within range.
 * About every five seconds, if the player has run more than 1000 units past it, it picks a new
 * spot. The coroutines share the resettingPosition and needsMovement flags, and the component
 * removes itself once every quest is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestsSkinnyBobby : MonoBehaviour {


    /// <summary>
    /// Cached copy of the saved quest number, refreshed each time a new position is picked.
    /// </summary>
    public int curQuestNumber = 0;

	// Use this for initialization
	void Start () {
        StartCoroutine(WaitForFirstMovePosition());
	}
    /// <summary>
    /// Polls every frame until a player object exists, because positioning reads the player's
    /// transform.
    /// </summary>
    private IEnumerator WaitForFirstMovePosition()
    {
        while (GameManager.GetPlayer()==null)
        {
            yield return null;
        }
        GetNewPosition();
    }
	
	// Update is called once per frame
	void Update () {

        // Snaps to the target only once per chosen position: needsMovement is cleared here and set
        // again when a new target is picked.
        if (needsMovement && IsPlayerInVicinity())
        {
            needsMovement = false;
            MoveSkinnyBobbyToPosition();
        }

        

        //Fast forwarding to next SkinnyBobby
        if (!resettingPosition && (GameManager.GetPlayer() != null))
        {
            resettingPosition = true;
            // Positive when the player is further along +z; more than 1000 units ahead means the
            // character was left behind and gets a new spot.
            if (GameManager.GetPlayer().transform.position.z - this.transform.position.z > 1000)
            { 
                StartCoroutine(GetNewPositionLater());
            }

            StartCoroutine(ResettingPositionReset());
           
        }
        
	}
    private bool resettingPosition = false;

    private IEnumerator ResettingPositionReset()
    {
        yield return new WaitForSeconds(5f);
        resettingPosition = false;
    }

    private void MoveSkinnyBobbyToPosition()
    {
        this.transform.position = targetPosition;
        this.transform.LookAt(GameManager.GetPlayer().transform);

        // Assumes a PlaceOnGround component on the same object to drop the character onto the
        // terrain at the new spot.
        PlaceOnGround pog = this.gameObject.GetComponent<PlaceOnGround>();
        pog.JustPlace();
    }

    private bool IsPlayerInVicinity()
    {
        if (GameManager.GetPlayer() != null)
        {
            // The character counts as near once the player is under 300 units from the target
            // position.
            if (VectorHelper.Distance(GameManager.GetPlayer().transform.position, targetPosition, true) < 300)  
            {
                return true; 
            }
            else
            { 
                return false; 
            }
        }
        else
        { 
            return false; 
        }
    }


    #region SKINNYBOBBY_POSITION

    public Vector3 targetPosition = Vector3.one;

    private bool needsMovement = true;

    public float distanceMultiplier = 1.2f;
    public float distanceBase = 2000;

    public void GetNewPosition()
    {
        StartCoroutine(GetNewPositionLater());

    }

    /// <summary>
    /// Waits five seconds, then chooses a target around the player's current position and places
    /// the character there at once.
    /// </summary>
    private IEnumerator GetNewPositionLater()
    {
        yield return new WaitForSeconds(5f);
        curQuestNumber = Utils.GetCurrentQuestNumber();

        // With every quest turned in, the component removes itself.
        if (curQuestNumber >= GameManager.GetQuestsHandler().quests.Count)
        {
            Destroy(this);
        }
        if (GameManager.GetPlayer() != null)
        {
            Vector3 newPos = GameManager.GetPlayer().transform.position;

            //Condition to fix sledders spawning at start of game (quest 0)
            if (curQuestNumber == 0)
            {
                // Quest 0 is treated as 1, so the first spot is not at zero distance from the
                // player.
                curQuestNumber = 1;
            }
            // For quest 2 with base 2000 and multiplier 1.2 the spread is 4800: x moves between
            // -4800 and +4800, and z moves between 1000 and 4800 ahead, keeping the player's
            // height.
            targetPosition = new Vector3(newPos.x + UnityEngine.Random.Range(-distanceBase * (distanceMultiplier * curQuestNumber), distanceBase * (distanceMultiplier * curQuestNumber)), newPos.y, newPos.z + UnityEngine.Random.Range(1000, distanceBase * (distanceMultiplier * curQuestNumber)));
            this.transform.position = targetPosition;
            needsMovement = true;
        }
        resettingPosition = false;
    }
    #endregion SKINNYBOBBY_POSITION
}

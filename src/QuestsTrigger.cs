/*
 * Runs the quest giver's encounter when the player's collider tagged "Magnet" stays inside its
 * trigger. Below speed 40 the quest dialogue opens: input is disabled, the sled is slowed with
 * high drag, the player is taken off the vehicle and the camera turns to the quest giver. Faster
 * than that, a random slow-down message is shown instead. The turn-in and exit buttons undo these
 * steps, and leaving the trigger turns the collider off for ten seconds. The two isShowing flags
 * keep each dialogue from reopening every physics step.
 */
using Benchy;
using System.Collections;
using System.Linq;
using UnityEngine;

public class QuestsTrigger : MonoBehaviour {

    public GameObject pnlQuestDialogue;

    public UILabel lblTitle;

    public UILabel lblDescription;

    public UILabel lblResult;

    public UIButton btnTurnIn;
    public UILabel lblBtnTurnIn;
    public UIButton btnTurnInDemoMode;

    public UIButton btnClose;

    public string[] slowDownMessages;

    public GameObject playersSledHolderSlot;

    public GameObject vehiclesParent;

    public LayerMask layerMask;

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Guards so OnTriggerStay, called every physics step, opens each dialogue only once per visit;
    /// both are cleared on exit.
    /// </summary>
    private bool isShowingDialogueBoxTooFast = false;
    private bool isShowingDialogueBoxQuestDisplay = false;

    #region QUESTTRIGGER_POSITION

    /// <summary>
    /// Ground spot near the quest giver worked out in GetPlayerOffVehicle.
    /// </summary>
    public Vector3 targetPlayerPosition = Vector3.zero;

    public float targetMCScrollPosition = 16f;

    public float playerMovePosSens = 0.5f;

    public float distancToTerrain = 10000;

    /// <summary>
    /// Lift added above the raycast hit so the point sits just above the terrain.
    /// </summary>
    public Vector3 yOffset = new Vector3(0f, 1f, 0f);

    #endregion QUESTTRIGGER_POSITION

    /// <summary>
    /// Player rigidbody drag saved before it is raised to 50, put back by
    /// EnableUserInputAfterQuestdisplay.
    /// </summary>
    private float oldDrag;

    public void DisableUserInputDuringQuestDisplay()
    {
        GameManager.GetPlayerMovement().DisableUserInput();
        GameManager.GetGameUI().DisableUserInput();
        oldDrag = GameManager.GetPlayer().rigidbody.drag;
        // A drag of 50 brings the sled nearly to a stop while the dialogue is open.
        GameManager.GetPlayer().rigidbody.drag = 50;
    }

    public void EnableUserInputAfterQuestdisplay()
    {
        GameManager.GetPlayerMovement().EnableUserInput();
        GameManager.GetGameUI().EnableUserInput();
        GameManager.GetPlayer().rigidbody.drag = oldDrag;
    }


    /// <summary>
    /// Flags the game UI as in a quest while this trigger object is active.
    /// </summary>
    void OnEnable()
    {
        if (GameManager.GetGameUI() != null)
        { 
            GameManager.GetGameUI().isOnQuest = true; 
        }
   	}
    void OnDisable()
    {
        if (GameManager.GetGameUI() != null)
        { 
            GameManager.GetGameUI().isOnQuest = false;
        }   
    }
    void OnTriggerStay(Collider other)
    { 
        if (other.tag == "Magnet")
        {
            transform.LookAt(GameManager.GetPlayer().transform);

            if (IsGoingSlowEnough())
            {
                if (isShowingDialogueBoxTooFast)
                {
                    isShowingDialogueBoxTooFast = false;
                }
                // The quest dialogue overrides the slow-down prompt: once slow enough, the prompt
                // flag is dropped and the quest dialogue opens once.
                if (!isShowingDialogueBoxQuestDisplay)
                {
                    isShowingDialogueBoxQuestDisplay = true;
                    StartQuestDisplayDialogue();
                }
            }
            else
            {
                // The slow-down prompt appears only if neither dialogue is already up.
                if (!isShowingDialogueBoxTooFast && !isShowingDialogueBoxQuestDisplay)
                {
                    isShowingDialogueBoxTooFast = true;
                    StartSlowDownDialogue();
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Magnet")
        {
            DisbleQuestTriggerOnExit();
            isShowingDialogueBoxQuestDisplay = false;
            isShowingDialogueBoxTooFast = false;
        }
    }

    /// <summary>
    /// Turns the trigger off so the encounter does not restart right away, and back on after ten
    /// seconds.
    /// </summary>
    public void DisbleQuestTriggerOnExit()
    {
        this.collider.enabled = false;
        StartCoroutine(EnableQuestTriggerAfterExit());
    }

    private IEnumerator EnableQuestTriggerAfterExit()
    {
        yield return new WaitForSeconds(10f);
        this.collider.enabled = true;
    }

    /// <summary>
    /// Restores camera, vehicle and input, then moves the quest giver elsewhere and hides the
    /// dialogue.
    /// </summary>
    public void OnClick_btnExit()
    {
        ZoomCameraBackToPlayerControl();
        PutPlayerBackOnVehicle();

        EnableUserInputAfterQuestdisplay();

        MoveSkinnyBobbysPosition();
        pnlQuestDialogue.SetActive(false);
        if (isShowingDialogueBoxTooFast)
        {
            HideSlowDownDialogue();
        }
    }

    public void MoveSkinnyBobbysPosition()
    {
        GameManager.GetQuestsSkinnyBobby().GetNewPosition();
    }


    /// <summary>
    /// Reads the quest number before incrementing it, so the reward text below still describes the
    /// quest just completed.
    /// </summary>
    public void OnClick_TurnInQuest()
    {
        int currentQuest = Utils.GetCurrentQuestNumber();
        if (GameManager.GetQuestsHandler().CanCompleteQuest((Utils.QuestName)currentQuest))
        {
            GameManager.GetQuestsHandler().TakeQuestConditions((Utils.QuestName)currentQuest);
            GameManager.GetQuestsHandler().GiveQuestReward((Utils.QuestName)currentQuest);
            Utils.AddToCurrentQuest(1);
            lblTitle.text = "Quest Complete!";
            lblDescription.text = "Rewarded: " + GameManager.GetQuestsHandler().GetQuestsRewardString((Utils.QuestName)currentQuest);
            lblResult.text = string.Empty;
            btnTurnIn.gameObject.SetActive(false);
            // Schedules the quest giver to move to a new spot for the next quest.
            GameManager.GetQuestsSkinnyBobby().GetNewPosition();
        }        
        else
        {
            // Leaves the dialogue open, only relabelling the button.
            lblBtnTurnIn.text = "No Items";
        }
    }

    /// <summary>
    /// Makes the player invulnerable and shows them holding the equipped sled instead of riding it.
    /// </summary>
    public void GetPlayerOffVehicle()
    {
        if (GameManager.GetPlayerMovement() != null)
        {
            var player = GameManager.GetPlayerMovement();
            player.isInvulnerable = true;

            // Starts 3 units back on x and z and 5 units down from the trigger, then casts down up
            // to distancToTerrain on layerMask to find the ground.
            targetPlayerPosition = gameObject.transform.position - new Vector3(3f, 5f, 3f);
            RaycastHit hit;
            hit = new RaycastHit();
            if (Physics.Raycast(targetPlayerPosition, -Vector3.up, out hit, distancToTerrain, layerMask))
            {
                targetPlayerPosition = hit.point + yOffset;
            }

            ZoomCameraToQuestAction();

            

            player.gameObject.GetComponentInChildren<Animation>().Play("HoldSledIdle");
            playersSledHolderSlot = GameObject.Find("PlayerSledHolderSlot");
            // Picks the player vehicle whose name matches the equipped vehicle and re-parents it
            // to the hand slot with a zeroed local transform, so it sits exactly on the slot.
            var vehicle = player.playerVehicles.Where(i => i.vehicleName == Utils.GetEquippedVehicleName()).FirstOrDefault().gameObject.transform;
            vehicle.parent = playersSledHolderSlot.transform;
            vehicle.localPosition = Vector3.zero;
            vehicle.localEulerAngles = Vector3.zero;
            vehicle.localScale = Vector3.one;
           
        }
    }

    /// <summary>
    /// Reverses GetPlayerOffVehicle: moves the equipped vehicle back under the object named
    /// "VehiclesParent", clears invulnerability and plays the speed-up animation.
    /// </summary>
    public void PutPlayerBackOnVehicle()
    {
        if (GameManager.GetPlayerMovement() != null)
        {
            var player = GameManager.GetPlayerMovement();

            player.gameObject.GetComponentInChildren<Animation>().Play("SpeedUp");
            player.isInvulnerable = false;

            vehiclesParent = GameObject.Find("VehiclesParent");
            var vehicle = player.playerVehicles.Where(i => i.vehicleName == Utils.GetEquippedVehicleName()).FirstOrDefault().gameObject.transform;
            vehicle.parent = vehiclesParent.transform;
            vehicle.localPosition = Vector3.zero;
            vehicle.localEulerAngles = Vector3.zero;
            vehicle.localScale = Vector3.one;

            player.sledderAlive.animation.Blend("SpeedUp", 0.3f, 0.3f);
        }
    }

    private IEnumerator WaitToReEnablePlayerControlsForMount()
    {
        yield return new WaitForSeconds(1f);
        EnableUserInputAfterQuestdisplay();
    }

    public void ZoomCameraBackToPlayerControl()
    {
        GameManager.GetGameUI().DisplayHud(false, false);
        MasterCamera camSrc = GameManager.GetMasterCamera();
        MCScroll mCamScroll = GameManager.GetMasterCamScroller();
        camSrc.cameraRotationMode = MasterCamera.CameraRotation.Replay;
        mCamScroll.ToggleCamModes();
        mCamScroll.ToggleCamModes();

        camSrc.rotationObject.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Locks wheel zoom and turns the camera toward a point 3 units above the quest giver, easing
    /// to its position and rotation.
    /// </summary>
    public void ZoomCameraToQuestAction()
    {
        GameManager.GetGameUI().DisplayHud(true, true);
        MasterCamera cam = GameManager.GetMasterCamera();
        MCScroll mCamScroll = GameManager.GetMasterCamScroller();

        mCamScroll.enableWheelScrolling = false;


        cam.cameraRotationMode = MasterCamera.CameraRotation.Quest;

        Vector3 locAt = new Vector3(GameManager.GetQuestsSkinnyBobby().transform.position.x, (GameManager.GetQuestsSkinnyBobby().transform.position.y + 3f), GameManager.GetQuestsSkinnyBobby().transform.position.z);
        cam.rotationObject.transform.LookAt(locAt);
        cam.preferredDistance = 10f;
        cam.DoLerpAndSlerp(GameManager.GetQuestsSkinnyBobby().transform.position, 5f, GameManager.GetQuestsSkinnyBobby().gameObject.transform.rotation, 5f);
    }

    public void StartSlowDownDialogue()
    {
        GameManager.GetGameUI().DisplayHud(true, true);
        pnlQuestDialogue.SetActive(true);
        // Integer Random.Range leaves out the upper bound, so the index falls between 0 and Length
        // - 1.
        int RandomNumber = UnityEngine.Random.Range(0, slowDownMessages.Length);
        lblTitle.text = "Go Back"; 
        // Saved here too, so closing this prompt puts back the drag the sled has now.
        oldDrag = GameManager.GetPlayer().rigidbody.drag;

        lblDescription.text = slowDownMessages[RandomNumber]; 
        // The prompt shows only the message: the result label and turn-in button are hidden.
        lblResult.gameObject.SetActive(false);
        btnTurnIn.gameObject.SetActive(false);
        lblBtnTurnIn.text = string.Empty;
    }

    public void HideSlowDownDialogue()
    {
        GameManager.GetGameUI().DisplayHud(false, false);
        isShowingDialogueBoxTooFast = false;
    }

    public void OnClick_UpgradeLiteVersionFromQuests()
    {
        GameManager.GetDemoHandler().DisplayUpgradeMessage("Limited to 2 quests in the lite version. Click upgrade to unlock all quests now!", DemoHandler.AdvertTypes.QUESTS, "Lite Version Quest Limit Reached");
    }

    /// <summary>
    /// Fills the dialogue from the current quest and sets the turn-in button to one of three states
    /// before taking the player off the vehicle.
    /// </summary>
    public void StartQuestDisplayDialogue()
    {
        pnlQuestDialogue.SetActive(true);
        DisableUserInputDuringQuestDisplay();

        //Set Quest data
        int currentQuest = Utils.GetCurrentQuestNumber();
        QuestsItem questItem = GameManager.GetQuestsHandler().GetQuestItemByNameID((Utils.QuestName)currentQuest);
        lblTitle.text = questItem.title;
        lblDescription.text = questItem.description;
        lblResult.gameObject.SetActive(true);
        lblResult.text = GameManager.GetQuestsHandler().GetQuestsConditionString((Utils.QuestName)currentQuest);

        //Check for complete quest
        if (GameManager.GetQuestsHandler().CanCompleteQuest((Utils.QuestName)currentQuest))
        {
            Debug.Log("SKINNYBOBBY: Can Complete Quest");
            //IF IS DEMO MODE SHOW THE UPGRADE BUTTON
            if (GameManager.IsDemo() && currentQuest >= 2)
            {
                Debug.Log("SKINNYBOBBY: Isdemo or currentQuest > 2");
                btnTurnIn.gameObject.SetActive(false);
                btnTurnInDemoMode.gameObject.SetActive(true);
            }
            else
            {
                btnTurnIn.isEnabled = true;
                Debug.Log("SKINNYBOBBY: change label to turn in");
                btnTurnIn.gameObject.SetActive(true);
                lblBtnTurnIn.text = "Turn In";
            }
           
        }
        else
        {
            // The button stays visible but disabled, labelled "Keep Looking".
            Debug.Log("SKINNYBOBBY: can't complete quest, change label to keep looking and disable button");
            btnTurnIn.gameObject.SetActive(true);
            btnTurnIn.isEnabled = false;
            lblBtnTurnIn.text = "Keep Looking";
        }
        GetPlayerOffVehicle();
    }

    /// <summary>
    /// Slow enough means player speed under 40; with no player movement object this returns false,
    /// which leads to the slow-down prompt.
    /// </summary>
    public bool IsGoingSlowEnough()
    {
        if (GameManager.GetPlayerMovement() != null)
        {
            if (GameManager.GetPlayerMovement().curVel < 40f)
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
}

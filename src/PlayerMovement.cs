/*
 * Drives the player's sled every frame. It reads keyboard input, or tilt and touch input on
 * mobile, and turns it into wheel motor torque, steering, jumps, rocket thrust and air braking. It
 * also tracks health, hang time, top speed, distance and collectibles, which feed achievements,
 * coin rewards and tooltips. Awake finds scene objects by name and then equips the vehicle, which
 * sets boost torque and gravity; Update runs a fixed sequence of steps while the game is unpaused.
 * IsGrounded is polled by many steps and also drives the slide and fall audio, the airborne timer
 * and a trick animation. Coroutines act as cooldowns by resetting boolean flags, and DoDeath swaps
 * in a ragdoll, saves the run's stats and disables the component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class PlayerMovement : MonoBehaviour {
	public int curSpinZone;
	public bool isSpinning;
	/// <summary>
	/// targetSpinZone is the 45-degree yaw sector the sled must reach next to earn a spin bonus; it
	/// is always the sector opposite the one it was aimed from.
	/// </summary>
	public int beginSpinZone, targetSpinZone;

	public VehicleItem equippedVehicle;
	public List<PlayerVehicle> playerVehicles = new List<PlayerVehicle>();
	public GameObject vehiclesParent;
	public GameObject skiDudeParent;
	public GameObject frostPotionGO;
	public GameObject[] rocketBoosterFX;
	
	public bool doDeath = false;
	/// <summary>
	/// When set, DoDamage ignores all damage; DoFrostPotion turns it on and off.
	/// </summary>
	public bool godMode = false;
	
	/// <summary>
	/// Starting and default maximum health; hpCur begins full, and hpMax can later be replaced by
	/// SetHPMax or raised by AddToHPMax.
	/// </summary>
	const float HPMAX = 50;
	float hpMax = HPMAX;
	float hpCur = HPMAX;
	
	private AudioSource audio_Slide;
	/// <summary>
	/// Playback position saved when the slide loop is paused in the air, so landing resumes the
	/// loop from that point instead of restarting it.
	/// </summary>
	public float audio_Slide_Time;
	/// <summary>
	/// Tracks whether the slide loop counts as playing, so IsGrounded plays or pauses it only on a
	/// change of state rather than every call.
	/// </summary>
	public bool audio_Slide_IsPlaying = false;
	private AudioSource audio_Jump1;
	private AudioSource audio_Landing1;
	private AudioSource audio_Falling;

    public LayerMask terrainLayer;
	
	public string sledderName = "SkiBoy4";
	public GameObject player;
	public GameObject sledder;
	public GameObject sled;
	public GameObject sledderAlive;
	public GameObject sledderRagdoll;
	public GameObject sledderRootBone;
	private SpawnItemsByPlayer sibp;
	public GameObject dirtyHoeResult, ohBucketResult;
	public bool isUserInputEnabled = true;
	public MsgDisplay msgDisplay;
	public MasterCamera masterCamera;
	public MCScroll masterCameraScroll;
	private GameObject masterCameraRotation;
	private StatisticsHandler statHandler;
	private float lastEmissionRate;
	private int spawnRateIncreaseCount;
	
	public float speedJump = 1500f;
	/// <summary>
	/// Added to the rigidbody's own center of mass in Awake, moving it 1 unit down and 0.25
	/// forward.
	/// </summary>
	public Vector3 playerCenterOfMass = new Vector3(0f, -1f, 0.25f);
	/// <summary>
	/// Boost torque lost per point of landing damage: damage 6 lowers engineTorque by 0.12.
	/// </summary>
	private float hitTorqueChange = 0.02f;

	/// <summary>
	/// Divisor for the slide audio pitch, curVel / 40 + 0.5, so a speed of 20 gives pitch 1.0 and
	/// 60 gives 2.0.
	/// </summary>
	public float slidingPitch = 40f;
	/// <summary>
	/// Landing damage at or above this is doubled and taken from health; smaller nonzero values
	/// only play a voice line.
	/// </summary>
	public float minVelocityDamage = 4f;
	
	public bool isWhiteSmokePlaying = false;
	public bool isPausingAudio = false, isHangingTime = false, isDying = false;
	private bool canShowMiniBoostTip = true;
	/// <summary>
	/// isLanding is set on every airborne frame and consumed on touchdown, so it also serves
	/// PlayJumpVoice as a "still in the air" test.
	/// </summary>
	public bool isLanding = false, isHoverCorrecting = false, canPlayJumpVoice = false;
	
	InGameUIHandler guiHandler;
	public WheelCollider frontLeftWheel, frontRightWheel, rearLeftWheel, rearRightWheel, rearRearWheel;
	public GameObject axle;
	
	/// <summary>
	/// Indexed by currentGear; SledMotion reads gearRatio[currentGear] every frame, so it needs at
	/// least one entry and currentGear must stay in range.
	/// </summary>
	public float[] gearRatio;
	public int currentGear;
	public float curEngineRPM;
	
	float getAxisH, getAxisV;
	Vector3 zeroAc, curAc;
	/// <summary>
	/// curVel is world speed from ManageTopSpeed; lastVel keeps the previous frame's curVel so
	/// CheckVelocityChanges can measure a sudden drop.
	/// </summary>
	public float curVel, localVel, lastVel;
	Vector2 startTouchPos;
	
	/// <summary>
	/// isJumping blocks new jumps until WaitToJump clears it one second later; canLandAgain blocks
	/// repeat landing handling for one second after a touchdown.
	/// </summary>
	public bool isJumping = true, canLandAgain = true;
	/// <summary>
	/// engineTorque is the boost stat: it is raised by AddToTorque, lowered by hard landings, and
	/// CheckAchievement_BoostLevels measures levels above the base of 25.
	/// </summary>
	public float engineTorque = 25f, maxEngineRPM = 1500f, minEngineRPM = 500f, engineTorqueAdd = 0.15f;
	public float magnetPower = 750f, magnetRadius = 1000f;
	public float sensH = 1f, sensV = 10f, sensVAirBrakes = 100f;
	public float sensHMobile = 1f, sensVMobile = 10f;
	public float smooth = 0.5f;
	public float turnRadius = 20f, turnSensitivity = 0.02f, tiltSensitivity = 0.05f;
	public float turnBackToStraightSensitivity = 0.05f;

	public float speedSlowDown = 20f, speedMinToAddForceToJump = 6f;
	public float hangTimeStart, hangTimeEnd;
	public float hangTimeCoinsMultiplier = 1.5f, topSpeedCoinsMultiplier = 1.5f;
	/// <summary>
	/// Coin rewards for a new best hang time or top speed; each payout multiplies the next reward
	/// by a random factor, so they change over a run.
	/// </summary>
	int hangTimeCoins = 50, topSpeedCoins = 50;
	
	public float distToGroundOffset = 2f;
	public float slowDownForce = 0.01f;
	private ParticleEmitter velDamSmoke;
	/// <summary>
	/// Speed-drop thresholds checked largest first in CheckVelocityChanges; the largest one
	/// exceeded between two frames picks a damage value from 2 to 20.
	/// </summary>
	public float velDam01 = 5f;
	public float velDam02 = 10f;
	public float velDam03 = 15f;
	public float velDam04 = 20f;
	public float velDam05 = 25f;
	public float velDam06 = 30f;
	public float velDam07 = 35f;
	public float velDam08 = 40f;
	public float velDam09 = 45f;
	public float velDam10 = 50f;
	private GameObject whiteSmokePrefab;
	private ParticleSystem psWhiteSmoke;
	
	private bool canGiveNewHangTimeAward = true;
	private bool canGiveNewTopSpeedAward = true;
	private bool isPlayingHighSpeedVoice = false;
	private bool isCheckingAchievementDistance = false;

	private int statHealthPotionsUsed;
	private int statSpeedBoostsUsed;
	private int statBestHangTime;
	private int statDistanceTraveled;
	private int statCollectiblesCommon;
	private int statCollectiblesUncommon;
	private int statCollectiblesRare;
	private int statCollectiblesLegendary;
	private int statSpeedRecord;
	/// <summary>
	/// Last milestones already credited, rounded down from lifetime totals at level start, so a
	/// threshold fires once per crossing.
	/// </summary>
	private float lastAch_DistanceTraveled1000;
	private float lastAch_DistanceTraveled100000;
	private float lastAch_DistanceTraveled1000000;
	private int lastAch_SpeedBoostUsed100;
	private int lastAch_HealthPotionUsed100;
	private int lastBoostLevel1, lastBoostLevel2, lastBoostLevel3, lastBoostLevel4, lastBoostLevel5;

	/// <summary>
	/// Per-run values. The plain statN_ counters are added to lifetime stats on death, and the
	/// statN_Lvl values are also stored as level records.
	/// </summary>
	private float statN_BestHangTime;
	private float statN_SpeedRecord;
	private int statN_DistanceTraveled;
	private int statN_CollectiblesCommon;
	private int statN_CollectiblesUncommon;
	private int statN_CollectiblesRare;
	private int statN_CollectiblesLegendary;
	private int statN_LvlDamageTaken;
	private int statN_LvlSpeedsBeaten;
	private int statN_LvlBestHangTimesBeaten;
	private int statN_LvlCoinsCollected;
	private int statN_LvlSpeedBoostsUsed;
	private int statN_LvlHealthPotionsUsed;
	private int statN_LvlBonusCoinsCollected;
	private int statN_LvlDistanceTraveled;
	
	private bool isSpawningEnemies;

	/// <summary>
	/// Cooldown flag for ManageHealthRegenOverTime, cleared for ten seconds after each regen
	/// attempt.
	/// </summary>
	private bool canSledRegenHPAgain = true;

	[HideInInspector]
	public bool isUnstableSled = false;

	[HideInInspector]
	public bool isInvulnerable = false;

	public float newPitch = 0.5f;

	public Utils.VehicleNames debugVName;
	public bool debugEquipVehicle = false;
	
	public float coinPickupMultiplier = 1f;

	private bool isUsingRockets = false;
	public bool isSmellyOrStinky = false;

	/// <summary>
	/// Z position recorded five seconds into the run; the distance milestone checks add it to their
	/// thresholds.
	/// </summary>
	private float startDistanceZ;
	private bool canCheckDistance = false;
	
	/// <summary>
	/// Stores the current tilt calibration as the neutral tilt and clears the smoothed tilt, so
	/// mobile steering starts from rest.
	/// </summary>
	private void ResetAxes() {
		this.zeroAc = Utils.GetGameCalibration();
		this.curAc = Vector3.zero;
	}
	
	public void DisplayHealthChange(float amount) {
    }
	public float SetHPMax(float amount) {
		this.hpMax = amount;
		return hpMax;
	}
	public float AddToHPMax(float amount) {
		this.hpMax += amount;
		return hpMax;
	}
	public float GetHPMax() {
		return hpMax;
	}
	public float GetHPCurrent() {
		return hpCur;
	}
	public void SetHPCurrent(float amount, bool showAmountChange, bool checkDeath) {
		this.hpCur = amount;
		if(showAmountChange) DisplayHealthChange(amount);
		if(checkDeath && hpCur <= 0) DoDeath();
	}
	/// <summary>
	/// Clamps to hpMax and reports the real change: with hpMax 50 and hpCur 45, adding 10 leaves
	/// hpCur at 50 and passes 5 to DisplayHealthChange. realAmount must be read before the
	/// addition.
	/// </summary>
	public float AddToHPCurrent(float amount, bool showAmountChange, bool checkDeath) {
		float realAmount = hpMax - hpCur;
		this.hpCur += amount;
		if(hpCur > hpMax) {
			hpCur = hpMax;
			amount = realAmount;
		}
		if(showAmountChange) DisplayHealthChange(amount);
		if(checkDeath && hpCur <= 0) DoDeath();
		return hpCur;
	}
	/// <summary>
	/// Only logs the equipped vehicle's name.
	/// </summary>
	public void EquippedVehicle() {
		Debug.Log(Utils.GetVehicleName(this.equippedVehicle.vName));
	}
		
	void Start() {
	}
	
	/// <summary>
	/// Order matters: SetupGUI must run before RefreshShopChanges, because AddToTorque writes the
	/// boost to guiHandler, and statHandler must be found before any death path uses it.
	/// </summary>
	void Awake() {
		StartCoroutine(AchievementSurvivalist());
		StartCoroutine(AchievementPennyPincher());

		msgDisplay = GameManager.GetMsgDisplay();
		statHandler = GameObject.Find("StatisticsHandler").GetComponent<StatisticsHandler>();

		// Lifetime stats are loaded only inside a game level; the milestone fields stay at zero
		// otherwise.
		if(GameManager.IsInGame()) ConfigureLevelStartStats();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		this.player.rigidbody.centerOfMass += playerCenterOfMass;
		
		SetupGUI();
		ResetAxes();

		this.masterCamera = GameManager.GetMasterCamera();
		this.masterCameraScroll = GameManager.GetMasterCamScroller();
		this.masterCameraRotation = GameObject.Find("MC.RotationPoint");
		
		this.sibp = this.gameObject.GetComponent<SpawnItemsByPlayer>();
		this.velDamSmoke = GameObject.Find("SkidSmoke").GetComponent<ParticleEmitter>();
		this.whiteSmokePrefab = GameObject.Find("Far_Big_Smoke_White");
		this.whiteSmokePrefab.transform.parent = this.transform;
		this.whiteSmokePrefab.transform.localPosition = Vector3.zero;
		this.psWhiteSmoke = this.whiteSmokePrefab.GetComponent<ParticleSystem>();
		

		this.sledder = GameObject.Find(sledderName);
		this.audio_Slide = GameObject.Find("Audio_Player_SledRide").GetComponent<AudioSource>();
		this.audio_Jump1 = GameObject.Find("Audio_Player_Jump").GetComponent<AudioSource>();
		this.audio_Landing1 = GameObject.Find("Audio_Player_Landing").GetComponent<AudioSource>();
		this.audio_Falling = GameObject.Find("Audio_Player_Falling").GetComponent<AudioSource>();


		// Stops the falling sound and restarts it at once with a random pitch between 0.5 and 1.5.
		this.audio_Falling.Stop();
		if(!this.audio_Falling.isPlaying) {
			this.audio_Falling.pitch = UnityEngine.Random.Range(0.5f,1.5f);
			this.audio_Falling.Play();
		}

		this.equippedVehicle = GameManager.GetVehiclesHandler().GetVehicle(Utils.GetEquippedVehicleName());
		// The YETISLED is never kept across a start: it is replaced by BASESLED, both in the saved
		// choice and in equippedVehicle.
		if(this.equippedVehicle.vName == Utils.VehicleNames.YETISLED) {
			Utils.SetEquippedVehicle(Utils.VehicleNames.BASESLED, Utils.GetCurrentPlayerID());
			this.equippedVehicle = GameManager.GetVehiclesHandler().GetVehicle(Utils.VehicleNames.BASESLED);
		}
		// firstRun makes ConfigureSpeedBoost add the BOOST skill amount instead of a shop
		// increment.
		RefreshShopChanges(this.equippedVehicle.vName,0,true);
	}
	public void DisableUserInput() {
		isUserInputEnabled = false;
	}
	public void EnableUserInput() {
		isUserInputEnabled = true;
	}
	/// <summary>
	/// Equip, boost and gravity run in this order because ConfigureGravity overwrites the rigidbody
	/// drag that EquipVehicle set from the vehicle's terrainDrag. With the default newBoostAmount
	/// of 0, AddToTorque takes its coin-boost branch, so each call without a boost amount still
	/// raises torque slightly.
	/// </summary>
	public void RefreshShopChanges(Utils.VehicleNames vName, float newBoostAmount = 0.0f, bool firstRun = false) {
		EquipVehicle(vName);
		ConfigureSpeedBoost(newBoostAmount, firstRun);
		ConfigureGravity();
	}
	/// <summary>
	/// Hides every managed vehicle model, then shows the first whose vehicleName matches. If none
	/// matches, nothing is shown, drag is left unchanged and the name is logged.
	/// </summary>
	private void EquipVehicle(Utils.VehicleNames vName) {
		this.equippedVehicle = GameManager.GetVehiclesHandler().GetVehicle(vName);
		GameManager.GetVehiclesHandler().SetEquippedVehicle(vName);
		foreach(PlayerVehicle pv in this.playerVehicles) {
			pv.vehicleToManage.SetActive(false);
		}
		PlayerVehicle playerVehicle = playerVehicles.FirstOrDefault(i => i.vehicleName == vName);
		if(playerVehicle != null) {
			playerVehicle.vehicleToManage.SetActive(true);
			this.rigidbody.drag = this.equippedVehicle.terrainDrag;
		} else { 
			Debug.Log("Null Vehicle Item for " + vName.ToString()); 
		}
	}
	private void ConfigureSpeedBoost(float newBoostAmount, bool firstRun) {
		AddToTorque(firstRun ? GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.BOOST) : newBoostAmount);
	}
	/// <summary>
	/// Derives world gravity, drag, rider height and suspension from the GRAVITY skill. A skill of
	/// 0 becomes 0.05 so the spring division below never divides by zero. For skill 0.5: gravity y
	/// = -(0.5*10 + 12.5) = -17.5, drag = 0.225, spring = 20000, suspension distance = 0.3.
	/// </summary>
	private void ConfigureGravity() {
		float gravity = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.GRAVITY);
		if(gravity == 0) gravity = 0.05f;

		// Physics.gravity is global, so this affects every rigidbody in the scene, not only the
		// sled.
		Physics.gravity = new Vector3(0, (gravity*10+12.5f)*-1, 0);
		rigidbody.drag = 0.1f + (gravity / 4);

		var newY = GetVehiclePosition(gravity);
		this.skiDudeParent.transform.localPosition = new Vector3(this.skiDudeParent.transform.localPosition.x, newY, this.skiDudeParent.transform.localPosition.z);

		JointSpring spring = new JointSpring();
		spring.damper = 1000;
		spring.spring = 10000 / gravity;
		
		// Counts active BALLBOUNCE buffs; only when there are none is the spring's target position
		// set explicitly to 0.
		var ballBounceBuffs = 0;
		foreach(var buff in GameManager.GetBuffsHandler().buffs) {
			if(buff.bName == Utils.BuffNames.BALLBOUNCE) ++ballBounceBuffs;
		}
		if(ballBounceBuffs == 0) spring.targetPosition = 0;

		rearRearWheel.suspensionSpring = spring;
		rearLeftWheel.suspensionSpring = spring;
		rearRightWheel.suspensionSpring = spring;
		rearRearWheel.suspensionSpring = spring;
		
		frontLeftWheel.suspensionSpring = spring;
		frontRightWheel.suspensionSpring = spring;
		
		var distance = 0.1f + (0.4f * gravity);
		frontLeftWheel.suspensionDistance = distance;
		frontRightWheel.suspensionDistance = distance;
		rearLeftWheel.suspensionDistance = distance;
		rearRearWheel.suspensionDistance = distance;
		rearRightWheel.suspensionDistance = distance;
	}
	private float GetVehiclePosition(float gravityStat) {
		// Every 0.05 of skill lowers the rider by 0.018; skill 0.5 gives steps = 10 and a local y of
		// -1.19.
		var steps = (int)(gravityStat*20);
		var pos = 1.01f;
		pos += steps*0.018f;
		return pos * -1;
	}
	/// <summary>
	/// The tutorial scene has its own UI root; every other scene uses the object named "Ngui".
	/// </summary>
	private void SetupGUI() {
		guiHandler =  Application.loadedLevelName == "game_Tutorial" ? GameObject.Find("NguiMain_TutorialVersion").GetComponent<InGameUIHandler>() : GameObject.Find("Ngui").GetComponent<InGameUIHandler>();
	}
	
	/// <summary>
	/// The sled counts as grounded when any of the five wheels touches or a downward ray from the
	/// axle hits terrainLayer within the axle's half height plus distToGroundOffset. The method
	/// also has side effects: it sets the slide pitch, resumes or pauses the slide loop on a
	/// change, and on the first airborne call starts the hang-time clock, queues a jump voice and
	/// plays a random trick.
	/// </summary>
	bool IsGrounded() {
		float distToGround = axle.collider.bounds.extents.y;
		
		int groundedWheels = 0;
		if(frontLeftWheel.isGrounded) groundedWheels++;
		if(frontRightWheel.isGrounded) groundedWheels++;
		if(rearLeftWheel.isGrounded) groundedWheels++;
		if(rearRearWheel.isGrounded) groundedWheels++;
		if(rearRightWheel.isGrounded) groundedWheels++;

		// Pitch rises with speed, capped at 5: speed 100 gives 100/40 + 0.5 = 3.0.
		this.newPitch = this.curVel / this.slidingPitch + 0.5f;
		this.audio_Slide.pitch = this.newPitch;
		if(this.audio_Slide.pitch > 5f) this.audio_Slide.pitch = 5f;

		if(groundedWheels>0 || Physics.Raycast(axle.transform.position, -Vector3.up, distToGround + distToGroundOffset, terrainLayer)) {
			if(!audio_Slide_IsPlaying) {
				audio_Slide_IsPlaying = true;
				this.audio_Slide.time = audio_Slide_Time;
				this.audio_Slide.Play();
				// Touching down clears the rocket state, so ManageRockets turns off rocket effects
				// and audio.
				isUsingRockets = false;
			}
			return true;
		} else {
			if(this.audio_Slide_IsPlaying) {
				this.audio_Slide_Time = this.audio_Slide.time;
				this.audio_Slide.Pause();
			}
			this.audio_Slide_IsPlaying = false;
			
			// isHangingTime makes this block run once per airborne stretch, although IsGrounded is
			// called several times a frame; ManageJump clears it on landing.
			if(!isHangingTime) {
				isHangingTime = true;
				this.hangTimeStart = Time.time;
				StartCoroutine(PlayJumpVoice(UnityEngine.Random.Range(3f,10f)));
				this.sledderAlive.animation.Stop();
				// Integer Random.Range excludes its upper bound, so rand is 0 to 8 and every case
				// below can be chosen.
				var rand = UnityEngine.Random.Range(0,9);
				switch(rand) {
				case 0:
					this.sledderAlive.animation.Play("RightTurnFast");
					break;
				case 1:
					this.sledderAlive.animation.Play("PullForward");
					break;
				case 2:
					this.sledderAlive.animation.Play("HandStandFast");
					break;
				case 3:
					this.sledderAlive.animation.Play("SledStandNormal");
					break;
				case 4:
					this.sledderAlive.animation.Play("LeftTurnFast");
					break;
				case 5:
					this.sledderAlive.animation.Play("LeftTurnNormal");
					break;
				case 6:
					this.sledderAlive.animation.Play("RightTurnNormal");
					break;
				case 7:
					this.sledderAlive.animation.Play("SledStandCross");
					break;
				case 8:
					this.sledderAlive.animation.Play("SledBackflip");
					break;
				}
			}
			
			if(!this.audio_Falling.isPlaying) {
				this.audio_Falling.pitch = UnityEngine.Random.Range(1.1f,1.5f);
				this.audio_Falling.Play();
			}
			
			return false;
		}
	}

	
	/// <summary>
	/// Inspector toggle for equipping debugVName at runtime; the flag clears itself, so the equip
	/// happens once per toggle.
	/// </summary>
	private void DebugEquipVehicle(){
		if(debugEquipVehicle){
			debugEquipVehicle = false;
			Utils.SetEquippedVehicle(debugVName, Utils.GetCurrentPlayerID());
			EquipVehicle(debugVName);
		}
	}
	/// <summary>
	/// Runs the per-frame steps in a fixed order. ManageTopSpeed refreshes curVel before
	/// CheckVelocityChanges compares it with lastVel, and lastVel is only updated after those
	/// checks, so each comparison spans exactly one frame. The death check comes after regen so
	/// healing in the same frame counts.
	/// </summary>
	private void Update() {
		if(doDeath) {
			doDeath = false;
			Debug.Log("DoDeath == true");
			DoDeath();
		}
		
		CheckPauseForAudio();
		if(!GameManager.GetPauseHandler().IsGamePaused() && GameManager.GetPlayer() != null) {
			DebugEquipVehicle();
			GetPlayerInput();
			ManageJump();
			ManageTopSpeed();
			ManageAirReverse();
			ManageRockets();
			PlayHighSpeedVoice();
			CheckVelocityChanges();
			SledMotion();
			CheckVelocity();
			MoveGuiUpdate();
			PreventWheelie();
			this.lastVel = this.curVel;
			ManageSpinGame();
			CheckEnemySpawner();
			ManageHealthRegenOverTime();

			CheckPlayerDeath();

			// Distance milestones wait until StartDistanceDelaySetter has recorded the starting z
			// five seconds in.
			if(this.canCheckDistance) {
				CheckAchievement_Distances();
			} else {
				StartCoroutine(StartDistanceDelaySetter());
			}
		}

	}
	private IEnumerator StartDistanceDelaySetter() {
		yield return new WaitForSeconds(5f);
		this.startDistanceZ = this.transform.position.z;
		this.canCheckDistance = true;
	}

	/// <summary>
	/// Every ten seconds, a vehicle that can regenerate health heals 0.5 on the HP bar, but only if
	/// the bar is neither full nor empty. Vehicles without regeneration leave the flag set, so the
	/// check repeats every frame.
	/// </summary>
	private void ManageHealthRegenOverTime() {
		if(this.canSledRegenHPAgain) {
			this.canSledRegenHPAgain = false;
			if(this.equippedVehicle.canRegenerateHealth) {
				if(GameManager.GetOrkHPBarHandler().GetCurrentHealth() < GameManager.GetOrkHPBarHandler().GetMaxHealth() && GameManager.GetOrkHPBarHandler().GetCurrentHealth() != 0) {
					GameManager.GetOrkHPBarHandler().ConsumeHealthBall(0.5f);
					GameManager.GetMsgDisplayBonus().DisplayMessage("Bone Sled Regen", Utils.MESSAGESTYLEBONUS.BONESLEDREGEN, Utils.GetTrinketImageName(Utils.COLLECTIBLEITEMNAMES.BoneSledRegen));
				}
				StartCoroutine(WaitToSledRegenHPAgain());
			} else {
				this.canSledRegenHPAgain = true;
			}
		}
	}

	private IEnumerator WaitToSledRegenHPAgain() {
		yield return new WaitForSeconds(10f);
		this.canSledRegenHPAgain = true;
	}


	private void CheckEnemySpawner() {
		if(!this.isSpawningEnemies) {
			this.isSpawningEnemies = true;
			StartCoroutine(SpawnYeti());
		}
	}

	/// <summary>
	/// One spawn wave at a time: the wait shrinks as the sled goes further along z. At z = 30000,
	/// distance = 15 and the wait is 60 - 30 = 30 seconds; from z = 56000 on it stays at the
	/// 5-second floor. Spawning happens only if the sled is grounded when the wait ends.
	/// </summary>
	private IEnumerator SpawnYeti() {
		int distance = (int)(this.transform.position.z / 2000);

		int maxYetiSpawn = 60 - (distance * 2);
		if(maxYetiSpawn < 5) maxYetiSpawn = 5;

		yield return new WaitForSeconds(maxYetiSpawn);
		if(IsGrounded()) {
			GameManager.GetSpawnHandler().StartSpawning(SpawnHandler.SPAWNSTYLE.LINEDUP, new SpawnHandler.SPAWNNAME[] {SpawnHandler.SPAWNNAME.ORC}, 1f, 1f, 100f, Vector3.one * 0.8f, Vector3.one * 2f, null, false);
		}
		this.isSpawningEnemies = false;
	}
	/// <summary>
	/// Radius scales with the MAGNET skill plus a floor of 50: skill 0.4 with radius 1000 gives
	/// 450; full power gives 1050.
	/// </summary>
	public float GetMagnetRadius(bool useFullMagnetPower) {
		if(useFullMagnetPower) return magnetRadius + 50;
		return (GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.MAGNET) * magnetRadius) + 50;
	}
	public float GetMagnetPower(bool useFullMagnetPower) {
		if(useFullMagnetPower) return (magnetPower) + 50;
		return (GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.MAGNET) * magnetPower) + 50;
	}
	/// <summary>
	/// Above speed 40 on the ground, plays a voice and blocks repeats for 5 to 15 seconds.
	/// </summary>
	private void PlayHighSpeedVoice() {
		if(!isPlayingHighSpeedVoice && curVel > 40f) {
			if(IsGrounded()) {
				isPlayingHighSpeedVoice = true;
				GameManager.GetAudioHighSpeedVoices().PlayAudio(0f);
				StartCoroutine(ResetIsPlayingHighSpeedVoice(UnityEngine.Random.Range(5f,15f)));
			}
		}
	}
	private IEnumerator ResetIsPlayingHighSpeedVoice(float timeToWait) {
		yield return new WaitForSeconds(timeToWait);
		isPlayingHighSpeedVoice = false;
	}
	/// <summary>
	/// Applies a unit downward force at a point about 100 units below and 1 unit ahead of the sled,
	/// which adds a small torque each frame as well as the push.
	/// </summary>
	private void PreventWheelie() {
		this.rigidbody.AddForceAtPosition(Vector3.down,new Vector3(this.transform.position.x,this.transform.position.y-100.2f,this.transform.position.z+1f),ForceMode.Force);
	}
	private IEnumerator ResetCanLandAgain() {
		yield return new WaitForSeconds(1f);
		canLandAgain = true;
	}
	/// <summary>
	/// On the ground, a pending landing, allowed by canLandAgain, resets the spin game, measures
	/// hang time, plays landing audio and checks for a new best hang time. In the air, it marks a
	/// landing as pending, turns off landing smoke and picks the spin target from the current yaw.
	/// </summary>
	private void ManageJump() {
		if(IsGrounded()) {
			if(isLanding && canLandAgain) {
				GameManager.GetSpinMiniGameHandler().ResetSpinGame();
				this.isSpinning = false;
				this.hangTimeEnd = Time.time - this.hangTimeStart;
				this.canLandAgain = false;
				StartCoroutine(ResetCanLandAgain());
				this.audio_Landing1.pitch = UnityEngine.Random.Range(0.8f, 2.5f);
				this.audio_Landing1.Play();
				isLanding = false;
				sledderAlive.animation.Stop();
				sledderAlive.animation.Blend("SpeedUp", 0.3f, 0.3f);
				isHangingTime = false;
				// A new best hang time above 2 seconds pays coins, effects and item drops, but
				// only once per five-second cooldown; achievements are checked on every new best
				// above 2 seconds.
				if(hangTimeEnd > statN_BestHangTime) {
					statN_BestHangTime = hangTimeEnd;
					guiHandler.SetTopHangTime(statN_BestHangTime);
					if(sibp) sibp.TryIncreasingSpawnRate(true);
					if(statN_BestHangTime > 2f) {
						if(canGiveNewHangTimeAward) {
							canGiveNewHangTimeAward = false;
							GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.HANGTIME, 5f);
							statN_LvlBestHangTimesBeaten++;
							AddStatBonusCoinsCollected(hangTimeCoins);
							GameManager.GetFxCaster().SpawnFX(Utils.FxName.FireExplosionBase, true, true, UnityEngine.Random.Range(10f, 15f), GameManager.GetPlayerVehicleParent().transform.position, GameManager.GetPlayerVehicleParent().transform.rotation, GameManager.GetPlayerVehicleParent());
							msgDisplay.DisplayMessage("New Top Hangtime!\r\n " + hangTimeCoins + " Coins!",Utils.MESSAGESTYLE.GOALS_HANGTIME);
							CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, hangTimeCoins, true);
							msgDisplay.UpdateGoldCount();
							// With the default multiplier of 1.5 the factor is drawn from 0.8 to
							// 2.7, so a 50-coin reward can become 40 to 135 for the next payout.
							var coinsFactor = UnityEngine.Random.Range(hangTimeCoinsMultiplier - 0.7f, hangTimeCoinsMultiplier + 1.2f);
							hangTimeCoins = (int)(hangTimeCoins * coinsFactor);
							
							// Hang time is sent as whole milliseconds: 3.25 seconds becomes 3250.
							TimeSpan hangTimeSpan = TimeSpan.FromSeconds(statN_BestHangTime);
							if(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.WEB && GameManager.GetMerchant() == Utils.MERCHANT.KONGREGATE) {
								KongregateAPI.SubmitStat(KongregateAPI.GetStatisticName(KongregateAPI.STATISTICNAME.BESTHANGTIME), (int)hangTimeSpan.TotalMilliseconds);
							}
								

							GameManager.GetSpawnHandler().StartSpawning(SpawnHandler.SPAWNSTYLE.MASSIVEDROP, new SpawnHandler.SPAWNNAME[1], 1f, 0.2f, 100f);
							GameManager.GetSpawnHandler().StartSpawning(SpawnHandler.SPAWNSTYLE.MASSIVEDROP, new SpawnHandler.SPAWNNAME[1] {SpawnHandler.SPAWNNAME.SPEEDBALLS}, 1f, 0.5f, 100f);
							StartCoroutine(ResetHangTimeAward());
						}
						CheckAchievements_Jump(statN_BestHangTime);
					}
					spawnRateIncreaseCount++;
				}
				audio_Falling.Pause();
			}
			// Landing smoke only emits while grounded and while DoLandingSmoke's timer is running.
			if(isWhiteSmokePlaying && this.psWhiteSmoke) {
				this.psWhiteSmoke.emissionRate = this.lastEmissionRate;
			} else {
				this.psWhiteSmoke.emissionRate = 0;
			}
		} else {
			this.psWhiteSmoke.emissionRate = 0;
			isLanding = true;
			if(!isSpinning) {
				isSpinning = true;
				this.targetSpinZone = GetTargetSpinZone(GetCurrentSpinZone(this.transform.eulerAngles.y));
			}
		}
	}
	/// <summary>
	/// Returns the sector opposite the given one (four sectors, half a turn, away); out-of-range
	/// input returns 1.
	/// </summary>
	public int GetTargetSpinZone(int spinZone) {
		switch(spinZone) {
		case 1:
			return 5;
		case 2:
			return 6;
		case 3:
			return 7;
		case 4:
			return 8;
		case 5:
			return 1;
		case 6:
			return 2;
		case 7:
			return 3;
		case 8:
			return 4;
		default:
			return 1;
		}
	}
	/// <summary>
	/// Splits a yaw angle into eight 45-degree sectors numbered 1 to 8 from 0 degrees: 30 gives 1,
	/// 200 gives 5. Anything not in 0 to 315, including negative angles, falls to 8.
	/// </summary>
	public int GetCurrentSpinZone(float rot) {
		if(rot >= 0 && rot < 45) {
			return 1;
		} else if(rot >= 45 && rot < 90) {
			return 2;
		} else if(rot >= 90 && rot < 135) {
			return 3;
		} else if(rot >= 135 && rot < 180) {
			return 4;
		} else if(rot >= 180 && rot < 225) {
			return 5;
		} else if(rot >= 225 && rot < 270) {
			return 6;
		} else if(rot >= 270 && rot < 315) {
			return 7;
		} else {
			return 8;
		}
	}
	/// <summary>
	/// Each time the yaw reaches the target sector a bonus is granted and the target flips to the
	/// opposite sector, so every half turn in the air pays once: from zone 1 the target is 5, and
	/// reaching 5 sets it back to 1.
	/// </summary>
	public void ManageSpinGame() {
		if(this.isSpinning) {
			int rotationY = GetCurrentSpinZone(this.transform.eulerAngles.y);
			
			if(rotationY == this.targetSpinZone) {
				this.targetSpinZone = GetTargetSpinZone(rotationY);
				GameManager.GetSpinMiniGameHandler().DoSpinBonus();
			}
		}
		if(IsGrounded()) {
			GameManager.GetSpinMiniGameHandler().ResetSpinGame();
			this.isSpinning = false;
		}
	}
	public void DoFrostPotion(bool state) {
		if(state) {
			this.godMode = true;
			this.frostPotionGO.SetActive(true);
		} else {
			this.godMode = false;
			this.frostPotionGO.SetActive(false);
		}
	}
	/// <summary>
	/// While airborne and pulling back, pushes against horizontal velocity in proportion to the
	/// pull and the AIRBRAKES skill. The vertical part of the force is the current vertical
	/// velocity, not a braking term.
	/// </summary>
	private void ManageAirReverse() {
		if(!IsGrounded()) {
			if(getAxisV < 0) {
				var newSensVAirBrakes = sensVAirBrakes * GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.AIRBRAKES);
				Vector3 brakeForce = (rigidbody.velocity) * (getAxisV*-1) * newSensVAirBrakes;
				brakeForce *= -1;

				Vector3 airBrakeForce = new Vector3(brakeForce.x, rigidbody.velocity.y, brakeForce.z);
				rigidbody.AddForce(airBrakeForce);
			}
		}
	}


	/// <summary>
	/// Loads lifetime stats and rounds them down to the milestone last passed: a lifetime distance
	/// of 12345 gives 12000, 0 and 0 for the 1000, 100000 and 1000000 tiers. The divisions are
	/// integer divisions, so Floor gets whole numbers.
	/// </summary>
	private void ConfigureLevelStartStats() {
		this.statHealthPotionsUsed = Utils.GetPlayerStat(Utils.PSTATS.HEALTHPOTIONSUSED);
		this.lastAch_HealthPotionUsed100 = (int)(Mathf.Floor(this.statHealthPotionsUsed / 100) * 100);
		
		this.statSpeedBoostsUsed = Utils.GetPlayerStat(Utils.PSTATS.SPEEDBOOSTSUSED);
		this.lastAch_SpeedBoostUsed100 = (int)(Mathf.Floor(this.statSpeedBoostsUsed / 100) * 100);
		
		this.statSpeedRecord = Utils.GetPlayerStat(Utils.PSTATS.TOPSPEEDRECORD);
		this.statBestHangTime = Utils.GetPlayerStat(Utils.PSTATS.BESTHANGTIME);
		this.statDistanceTraveled = Utils.GetPlayerStat(Utils.PSTATS.DISTANCETRAVELED);
		this.lastAch_DistanceTraveled1000 = (int)(Mathf.Floor(this.statDistanceTraveled / 1000) * 1000);
		this.lastAch_DistanceTraveled100000 = (int)(Mathf.Floor(this.statDistanceTraveled / 100000) * 100000);
		this.lastAch_DistanceTraveled1000000 = (int)(Mathf.Floor(this.statDistanceTraveled / 1000000) * 1000000);
		
		this.statCollectiblesCommon = Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESCOMMON);
		this.statCollectiblesUncommon = Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESUNCOMMON);
		this.statCollectiblesRare = Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESRARE);
		this.statCollectiblesLegendary = Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESLEGENDARY);
	}
	/// <summary>
	/// Unlocks every hang-time tier the time exceeds, skipping those already unlocked: 12 seconds
	/// unlocks BIGAIR and LONGAIR.
	/// </summary>
	private void CheckAchievements_Jump(float hangTime) {
		if(hangTime > 5f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.BIGAIR).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.BIGAIR);
		if(hangTime > 10f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.LONGAIR).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.LONGAIR);
		if(hangTime > 15f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.HUGEAIR).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.HUGEAIR);
		if(hangTime > 20f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.KINGAIR).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.KINGAIR);
		if(hangTime > 25f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.GODLYAIR).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.GODLYAIR);
		if(hangTime > 30f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.MASTEROFTHESKY).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.MASTEROFTHESKY);
	}
	private void CheckAchievements_Speed(float speed) {
		if(speed > 50f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.HIGHSPEED).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.HIGHSPEED);
		if(speed > 100f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.CRAZYSPEED).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.CRAZYSPEED);
		if(speed > 200f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.FURIOUSSPEED).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.FURIOUSSPEED);
		if(speed > 300f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.RIDICULOUSSPEED).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.RIDICULOUSSPEED);
		if(speed > 400f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.LUDICROUSSPEED).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.LUDICROUSSPEED);
		if(speed > 500f) if(!GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.ULTIMATESPEED).isUnlocked) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.ULTIMATESPEED);
	}
	/// <summary>
	/// Only one delayed distance check runs at a time; the flag is cleared when that check
	/// finishes.
	/// </summary>
	private void CheckAchievement_Distances() {
		if(!this.isCheckingAchievementDistance) {
			this.isCheckingAchievementDistance = true;
			StartCoroutine(CheckAchievement_DistancesDelay());
		}
	}
	/// <summary>
	/// Total distance is this run's z plus the stored lifetime distance, compared with the next
	/// milestone offset by startDistanceZ. With stored 12345, last 12000 and startDistanceZ 200,
	/// TRAVEL1000METERS fires once z passes 855, and the milestone then moves up by 1000. Each tier
	/// can advance by at most one step per check.
	/// </summary>
	private IEnumerator CheckAchievement_DistancesDelay() {
		yield return new WaitForSeconds(1f);
		int posZ = (int)this.transform.position.z;
		this.statN_LvlDistanceTraveled = posZ;
		this.statN_DistanceTraveled = posZ + statDistanceTraveled;
		if(statN_DistanceTraveled > lastAch_DistanceTraveled1000 + 1000f + startDistanceZ) {
			lastAch_DistanceTraveled1000 += 1000f;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.TRAVEL1000METERS);
		}
		if(statN_DistanceTraveled > lastAch_DistanceTraveled100000 + 100000f + startDistanceZ) {
			lastAch_DistanceTraveled100000 += 100000f;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.TRAVEL100000METERS);
		}
		if(statN_DistanceTraveled > lastAch_DistanceTraveled1000000 + 1000000f + startDistanceZ) {
			lastAch_DistanceTraveled1000000 += 1000000f;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.TRAVEL1000000METERS);
		}
		this.isCheckingAchievementDistance = false;
	}
	private IEnumerator ResetHangTimeAward() {
		yield return new WaitForSeconds(5f);
		canGiveNewHangTimeAward = true;
	}
	private IEnumerator ResetTopSpeedAward() {
		yield return new WaitForSeconds(5f);
		canGiveNewTopSpeedAward = true;
	}

	/// <summary>
	/// The flying voice plays only if the sled is still airborne after the random delay and no
	/// flying voice is already playing.
	/// </summary>
	private IEnumerator PlayJumpVoice(float timeToWait) {
		yield return new WaitForSeconds(timeToWait);
		if(!GameManager.GetAudioFlyingVoices().IsPlaying() && this.isLanding && !GameManager.GetAudioFlyingVoices().audio.isPlaying) {
			GameManager.GetAudioFlyingVoices().PlayAudio(); 
		}
	}
	
	/// <summary>
	/// Updates speed values and the speed display, nudges a slow sled forward, and handles new top
	/// speeds. Below speed 10 the added force is the velocity moved slightly toward a z of 300 (the
	/// lerp weight is one frame's deltaTime), which keeps a stalled sled moving down the slope.
	/// </summary>
	private void ManageTopSpeed() {
		this.curVel = this.rigidbody.velocity.magnitude;
		this.localVel = this.transform.InverseTransformDirection(this.rigidbody.velocity).magnitude;
		
		guiHandler.SetCurrentSpeed(this.curVel);
		
		if(curVel<10) {
			this.transform.rigidbody.AddForce(Vector3.Lerp(this.transform.rigidbody.velocity, new Vector3(this.transform.rigidbody.velocity.x,this.transform.rigidbody.velocity.y,300),Time.deltaTime*1.0f));
		}
		
		if(this.curVel > statN_SpeedRecord) {
			statN_SpeedRecord = this.curVel;
			guiHandler.SetTopSpeed(statN_SpeedRecord);
			// The spawn-rate count rises only when TryIncreasingSpawnRate reports success.
			if(this.sibp) if(sibp.TryIncreasingSpawnRate(true)) spawnRateIncreaseCount++;
			// A new record above 30 pays coins, effects and health and speed drops, with a
			// five-second cooldown. The third paid record in a run also shows the speed tooltips.
			if(this.statN_SpeedRecord > 30f) {
				if(canGiveNewTopSpeedAward) {
					canGiveNewTopSpeedAward = false;
					statN_LvlSpeedsBeaten++;
					if(statN_LvlSpeedsBeaten == 3) {
						GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.TOPSPEED, 5f);
						GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.SPEED, 5f);
					}
					GameManager.GetFxCaster().SpawnFX(Utils.FxName.ChaosMissle, true, true, UnityEngine.Random.Range(1f, 2f), GameManager.GetPlayerVehicleParent().transform.position, GameManager.GetPlayerVehicleParent().transform.rotation, GameManager.GetPlayerVehicleParent());

					AddStatBonusCoinsCollected(topSpeedCoins);
					msgDisplay.DisplayMessage("Top Speed!\r\n " + topSpeedCoins + " Coins!",Utils.MESSAGESTYLE.GOALS_TOPSPEED);
					CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, topSpeedCoins, true);
					msgDisplay.UpdateGoldCount();
					// With the default multiplier of 1.5 the factor is drawn from 1.2 to 1.8: a
					// 50-coin reward becomes 60 to 90.
					var coinsFactor = UnityEngine.Random.Range(topSpeedCoinsMultiplier - 0.3f, topSpeedCoinsMultiplier + 0.3f);
					topSpeedCoins = (int)(topSpeedCoins * coinsFactor);
					
					TimeSpan speedTimeSpan = TimeSpan.FromSeconds(statN_SpeedRecord);
					if(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.WEB && GameManager.GetMerchant() == Utils.MERCHANT.KONGREGATE) {
						KongregateAPI.SubmitStat(KongregateAPI.GetStatisticName(KongregateAPI.STATISTICNAME.TOPSPEED), (int)speedTimeSpan.TotalMilliseconds);
					}

					GameManager.GetSpawnHandler().StartSpawning(SpawnHandler.SPAWNSTYLE.MASSIVEDROP, new SpawnHandler.SPAWNNAME[2] {SpawnHandler.SPAWNNAME.HEALTHBALLS,SpawnHandler.SPAWNNAME.SPEEDBALLS}, 1f, 0.2f, 100f);
					StartCoroutine(ResetTopSpeedAward());
				}
				CheckAchievements_Speed(statN_SpeedRecord);
			}
		}
	}
	
	/// <summary>
	/// Boost level is torque above the base of 25, cut to an int. Each tier moves its milestone up
	/// by one step per call when the level reaches it: torque 130 gives level 105, which fires
	/// BOOSTERLEVEL1 and moves its milestone from 0 to 100.
	/// </summary>
	private void CheckAchievement_BoostLevels() {
		var boostLevel = (int)this.engineTorque - 25;
		
		if(boostLevel >= lastBoostLevel1 + 100) {
			lastBoostLevel1 += 100;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL1);
		}
		if(boostLevel >= lastBoostLevel2 + 250) {
			lastBoostLevel2 += 250;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL2);
		}
		if(boostLevel >= lastBoostLevel3 + 500) {
			lastBoostLevel3 += 500;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL3);
		}
		if(boostLevel >= lastBoostLevel4 + 750) {
			lastBoostLevel4 += 750;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL4);
		}
		if(boostLevel >= lastBoostLevel5 + 1000) {
			lastBoostLevel5 += 1000;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL5);
		}
	}
	
	public float GetEngineTorque() {
		return engineTorque;
	}
	/// <summary>
	/// A positive amount is added as given. Otherwise, in the demo, torque of 124 or more shows the
	/// demo boost panel and stops growing; outside that case each call adds 0.15 × (COINBOOST skill
	/// + 0.05) × 1.3, which is about 0.107 for skill 0.5.
	/// </summary>
	public void AddToTorque(float amount = 0) {
		if(amount > 0) {
			engineTorque += amount;
		} else if(GameManager.IsDemo() && engineTorque >= 124f) {
			GameManager.GetPnlDemoBoxBoost().SetActive(true);
		} else {
			engineTorque += engineTorqueAdd * (GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.COINBOOST) + 0.05f) * 1.3f;
		}
		guiHandler.SetCurrentBoost(engineTorque);
		CheckAchievement_BoostLevels();
	}
	/// <summary>
	/// Ten minutes after Awake, unlocks the achievement if the player is alive and has spent no
	/// coins this round.
	/// </summary>
	private IEnumerator AchievementPennyPincher() {
		yield return new WaitForSeconds(600f);//10 minutes
		if(!isDying && !GameManager.GetHasUsedCoinsThisRound())
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.PENNYPINCHER);
	}
	
	private IEnumerator AchievementSurvivalist() {
		yield return new WaitForSeconds(1200f);//20 minutes
		if(!isDying && GameManager.GetPlayer() != null)
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.SURVIVALIST);
	}
	
	/// <summary>
	/// Counts a collectible by rarity for this run, then checks milestones against lifetime plus
	/// run totals. The per-rarity milestones use modulo, so they fire on each exact multiple, for
	/// example the 15th and 30th common; a legendary unlocks its achievement every time.
	/// </summary>
	public void AddStatCollectibleRarity(Utils.COLLECTIBLERARITY rarityName, Utils.COLLECTIBLEITEMNAMES colName) {
		GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.TRINKETS, 5f);
		switch(rarityName) {
		case Utils.COLLECTIBLERARITY.COMMON:
			statN_CollectiblesCommon++;
			break;
		case Utils.COLLECTIBLERARITY.UNCOMMON:
			statN_CollectiblesUncommon++;
			break;
		case Utils.COLLECTIBLERARITY.RARE:
			statN_CollectiblesRare++;
			break;
		case Utils.COLLECTIBLERARITY.LENGENDARY:
			statN_CollectiblesLegendary++;
			break;
		}
		int finalCommon = statCollectiblesCommon + statN_CollectiblesCommon;
		int finalLegendary = statCollectiblesLegendary + statN_CollectiblesLegendary;
		int finalRare = statCollectiblesRare + statN_CollectiblesRare;
		int finalUncommon = statCollectiblesUncommon + statN_CollectiblesUncommon;
		if(finalCommon >= 5 && finalLegendary >= 2 && finalRare >= 5 && finalUncommon >= 5) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.JUNKDEALER);
		if(rarityName == Utils.COLLECTIBLERARITY.COMMON && finalCommon % 15 == 0 && finalCommon != 0) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.COLLECT15COMMON);
		if(rarityName == Utils.COLLECTIBLERARITY.UNCOMMON && finalUncommon % 10 == 0 && finalUncommon != 0) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.COLLECT10UNCOMMON);
		if(rarityName == Utils.COLLECTIBLERARITY.RARE && finalRare % 5 == 0 && finalRare != 0) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.COLLECT5RARE);
		if(rarityName == Utils.COLLECTIBLERARITY.LENGENDARY) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.COLLECT1LEGENDARY);
		
		// Trinket counts come from the stored trinket totals, not from the rarity counters above.
		if(colName == Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE) {
			var hoesBeenPickedUp = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE);
			if(hoesBeenPickedUp % 10 == 0 && hoesBeenPickedUp != 0) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.HOESBEDIRTY);
		}
		if(colName == Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX) {
			var times = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX);
			if(times % 10 == 0 && times != 0) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.FEELTHELOVE);
		}
		if(colName == Utils.COLLECTIBLEITEMNAMES.SKINNYBOBBY && Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.WEB && GameManager.GetMerchant() == Utils.MERCHANT.KONGREGATE) {
			KongregateAPI.SubmitStat(KongregateAPI.GetStatisticName(KongregateAPI.STATISTICNAME.SKINNYBOBBY), 1);
		}
	}
	/// <summary>
	/// Unlocks the first-use achievement on every call, and the hundred-use one when lifetime plus
	/// run uses reach the next hundred: with 250 stored, the milestone starts at 200 and fires when
	/// the run adds 50.
	/// </summary>
	public void AddStatSpeedBoostsUsed(int amount) {
		statN_LvlSpeedBoostsUsed += amount;
		GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.BOOSTUSE1);
		if(statN_LvlSpeedBoostsUsed + statSpeedBoostsUsed >= lastAch_SpeedBoostUsed100 + 100) {
			lastAch_SpeedBoostUsed100 += 100;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.BOOSTUSE100);
		}
	}
	public void AddStatHealthPotionsUsed(int amount) {
		statN_LvlHealthPotionsUsed += amount;
		GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.HEALTHPOTIONUSE1);
		if(statN_LvlHealthPotionsUsed + statHealthPotionsUsed >= lastAch_HealthPotionUsed100 + 100) {
			lastAch_HealthPotionUsed100 += 100;
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.HEALTHPOTIONUSE100);
		}
	}
	public void AddStatBonusCoinsCollected(int amount) {
		statN_LvlBonusCoinsCollected += amount;
	}
	/// <summary>
	/// Tooltips are triggered by run totals: coins above 20 and above 40, and coins plus bonus
	/// coins above 500.
	/// </summary>
	public void AddStatCoin(int amount) {
		statN_LvlCoinsCollected += amount;
		if(statN_LvlCoinsCollected > 20) {
			GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.COINS, 5f);
		}
		if(statN_LvlCoinsCollected > 40) {
			GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.BOOSTAMOUNT, 5f);
		}
		if(statN_LvlBonusCoinsCollected + statN_LvlCoinsCollected > 500) {
			GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.SHOP, 5f);
		}
	}
	private void CheckAchievements_Death() {
		// Deaths are counted and checked only inside a game level.
		if(Singleton<GameManager>.Instance.isInGame) {
			Utils.AddToPlayerStat(Utils.PSTATS.DEATHS,1);
			int deaths = Utils.GetPlayerStat(Utils.PSTATS.DEATHS);
			// These fire on every 100th and every 25th death.
			if(deaths >= 100 && deaths % 100 == 0) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.DEATHKING);
			if(deaths >= 25 && deaths % 25 == 0) GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.DEATHMACHINE);
			GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.DEATHVIRGIN);
		}
	}
	/// <summary>
	/// Runs once, guarded by isDying. It stops music, sets up the death camera, saves stats,
	/// detaches the sled with its own rigidbody and collider, swaps the rider for the ragdoll and
	/// points the camera at its root bone. It ends by setting heavy gravity and disabling this
	/// component, so Update stops and the delayed coroutine removes the player after seven seconds.
	/// </summary>
	public void DoDeath() {
		if(!isDying) {
			isDying = true;

			GameManager.GetAudioMusic().StopPlaying();
			GameManager.GetAudioHurtVoices().PlayAudio(100f);

			// Leaves DEATH camera mode before setting the death camera's smoothing and distance.
			if(masterCamera.cameraRotationMode == MasterCamera.CameraRotation.DEATH) masterCameraScroll.ToggleCamModes();
			this.masterCamera.smooth.Rotation = 50f;
			this.masterCamera.preferredDistance = 30f;
			StartCoroutine(LerpDeathCamWaitForDistanceChange());
			
			StopCoroutine("AchievementSurvivalist");
			StopCoroutine("AchievementPennyPincher");
			CheckAchievements_Death();
			UpdateStatsOnDeath();
			
			this.sled.AddComponent<Rigidbody>();
			this.sled.AddComponent<BoxCollider>();
			

			this.sled.transform.parent = null;
			this.sledderRagdoll.SetActive(true);
			this.sledderRagdoll.transform.parent = null;
			this.sledderAlive.SetActive(false);

			GameManager.GetFxCaster().SpawnFX(Utils.FxName.DeathExplosionBase, true, true, UnityEngine.Random.Range(4f, 8f), this.sledderRagdoll.transform.position, this.sledderRagdoll.transform.rotation, GameObject.Find("ArmatureRagdoll"));
			this.masterCamera.strCameraTargetFPS = this.sledderRootBone.name.ToString();
			this.masterCamera.strCameraTargetReg = this.sledderRootBone.name.ToString();

			this.masterCamera.player = this.sledderRootBone;
			this.masterCamera.rotationObject.transform.localEulerAngles = new Vector3(90, this.masterCamera.rotationObject.transform.localEulerAngles.y, this.masterCamera.rotationObject.transform.localEulerAngles.z);

			this.rigidbody.drag = 3;

			// Ragdoll bodies get light drag and a mass of 10 each so the body tumbles freely after
			// death.
			foreach(var r in this.sledderRagdoll.GetComponentsInChildren<Rigidbody>()) {
				r.drag = 0.1f;
				r.angularDrag = 0.5f;
				r.mass = 10;
			}
			
			var sledderSkidder = this.sledderRagdoll.GetComponent<SkidmarksSled>();
			sledderSkidder.player = this.sledderRagdoll;
			sledderSkidder.ConfigureRigidbody();
			
			GameManager.GetSkidMarks().markWidth = 2;

			DoFunnyDeathRoutine();

			if(audio_Slide.isPlaying || audio_Slide_IsPlaying) {
				this.audio_Slide.Stop();
			}
			
			GameManager.GetGameUI().pnlFinishGame.SetActive(true);

			
			// Snow Dust Controller
			var snow = GameObject.Find("Light Snow");
			snow.GetComponent<SnowFollowPlayer>().enabled = false;
			snow.GetComponent<SnowFollowPlayerTrailer>().enabled = true;

			StartCoroutine(DisplayStatsOnDeathDelay());
			Physics.gravity = new Vector3(0,-50,0);
			this.enabled = false;
		}
	}

	private IEnumerator ResetRagDollRigidbody(IEnumerable<Rigidbody> rbs) {
		yield return new WaitForSeconds(5f);
		foreach(var rb in rbs) {
			rb.drag = 1.3f;
			rb.angularDrag = 0.8f;
		}
	}

	/// <summary>
	/// Waits two seconds after the death camera distance is set to 30 before easing it toward 20.
	/// </summary>
	private IEnumerator LerpDeathCamWaitForDistanceChange() {
		yield return new WaitForSeconds(2f);
		StartCoroutine(LerpDeathCam());
	}
	private IEnumerator LerpDeathCam() {
		this.masterCameraScroll.enableWheelScrolling = true;
		this.masterCamera.preferredDistance = Mathf.Lerp(this.masterCamera.preferredDistance, 20f, Time.deltaTime * 0.1f);
		yield return new WaitForSeconds(7f);
	}

	private void DoFunnyDeathRoutine() {
	}

	/// <summary>
	/// Adds this run's counters to the lifetime stats and writes level records. Speed and hang time
	/// pass through TimeSpan.FromSeconds, so both are stored as value × 1000 as an int (speed 45.3
	/// becomes 45300); the saved records are on the same scale, so the comparisons match.
	/// </summary>
	private void UpdateStatsOnDeath() {
		Utils.AddToPlayerStat(Utils.PSTATS.HEALTHPOTIONSUSED, statN_LvlHealthPotionsUsed);
		Utils.AddToPlayerStat(Utils.PSTATS.SPEEDBOOSTSUSED, statN_LvlSpeedBoostsUsed);
		Utils.AddToPlayerStat(Utils.PSTATS.COINSCOLLECTED, statN_LvlCoinsCollected);
		Utils.AddToPlayerStat(Utils.PSTATS.BONUSCOINSCOLLECTED, statN_LvlBonusCoinsCollected);

		TimeSpan timeSpanToConvert = TimeSpan.FromSeconds(statN_SpeedRecord);
		if(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.WEB && GameManager.GetMerchant() == Utils.MERCHANT.KONGREGATE) {
			KongregateAPI.SubmitStat(KongregateAPI.GetStatisticName(KongregateAPI.STATISTICNAME.TOPSPEED), (int)timeSpanToConvert.TotalMilliseconds);
		}

		if(timeSpanToConvert.TotalMilliseconds > statSpeedRecord) {
			statHandler.isNewSpeedRecord = true;
			Utils.SetPlayerStat(Utils.PSTATS.TOPSPEEDRECORD, (int)timeSpanToConvert.TotalMilliseconds);
		}

		TimeSpan hangTimeSpan = TimeSpan.FromSeconds(statN_BestHangTime);
		if(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.WEB && GameManager.GetMerchant() == Utils.MERCHANT.KONGREGATE) {
			KongregateAPI.SubmitStat(KongregateAPI.GetStatisticName(KongregateAPI.STATISTICNAME.BESTHANGTIME), (int)hangTimeSpan.TotalMilliseconds);
		}

		if(hangTimeSpan.TotalMilliseconds > statBestHangTime) {
			statHandler.isNewHangTimeRecord = true;
			Utils.SetPlayerStat(Utils.PSTATS.BESTHANGTIME, (int)hangTimeSpan.TotalMilliseconds);
		}

		Utils.AddToPlayerStat(Utils.PSTATS.DISTANCETRAVELED, statN_LvlDistanceTraveled);
		Utils.AddToPlayerStat(Utils.PSTATS.COLLECTIBLESCOMMON, statN_CollectiblesCommon);
		Utils.AddToPlayerStat(Utils.PSTATS.COLLECTIBLESUNCOMMON, statN_CollectiblesUncommon);
		Utils.AddToPlayerStat(Utils.PSTATS.COLLECTIBLESRARE, statN_CollectiblesRare);
		Utils.AddToPlayerStat(Utils.PSTATS.COLLECTIBLESLEGENDARY, statN_CollectiblesLegendary);
		
		Utils.AddToPlayerStat(Utils.PSTATS.DAMAGETAKEN, statN_LvlDamageTaken);
		Utils.SetPlayerStat(Utils.PSTATS.LEVELRECORD_TOTALDAMAGE, statN_LvlDamageTaken);
		Utils.SetPlayerStat(Utils.PSTATS.LEVELRECORD_TOPSPEEDSBEATEN, statN_LvlSpeedsBeaten);
		Utils.SetPlayerStat(Utils.PSTATS.LEVELRECORD_BESTHANGTIMESBEATEN, statN_LvlBestHangTimesBeaten);
		Utils.SetPlayerStat(Utils.PSTATS.LEVELRECORD_COINSCOLLECTED, statN_LvlCoinsCollected);
		Utils.SetPlayerStat(Utils.PSTATS.LEVELRECORD_BONUSCOINSCOLLECTED, statN_LvlBonusCoinsCollected);
		Utils.SetPlayerStat(Utils.PSTATS.LEVELRECORD_SPEEDBOOSTSUSED, statN_LvlSpeedBoostsUsed);
		Utils.SetPlayerStat(Utils.PSTATS.LEVELRECORD_HEALTHPOTIONSUSED, statN_LvlHealthPotionsUsed);
		Utils.SetPlayerStat(Utils.PSTATS.LEVELRECORD_DISTANCETRAVELED, statN_LvlDistanceTraveled);
	}

	/// <summary>
	/// Seven seconds after death, destroys the player object, plays death music, closes any open
	/// achievements, shop or trinket panel, and shows the stats window.
	/// </summary>
	private IEnumerator DisplayStatsOnDeathDelay() {
		yield return new WaitForSeconds(7f);
		Destroy(GameManager.GetPlayer());
		GameManager.GetAudioPlayerDeathMusic().Play();
		if(guiHandler.pnlAchievements.activeSelf) guiHandler.pnlAchievements.SetActive(false);
		if(guiHandler.pnlShop.activeSelf) guiHandler.pnlShop.SetActive(false);
		if(guiHandler.pnlTrinkets.activeSelf) guiHandler.pnlTrinkets.SetActive(false);
		DisplayStatsOnDeath();
	}
	
	private void DisplayStatsOnDeath() {
		statHandler.DisplayStatsWindowOnDeath();
	}
	
	/// <summary>
	/// Acts only on a change of pause state. Both branches clear audio_Slide_IsPlaying, so the next
	/// grounded IsGrounded call restarts the slide loop from audio_Slide_Time.
	/// </summary>
	private void CheckPauseForAudio() {
		if(GameManager.GetPauseHandler().IsGamePaused() && !isPausingAudio) {
			audio_Slide_IsPlaying = false;
			isPausingAudio = true;
			if(audio_Slide.isPlaying) audio_Slide.Pause();
			if(audio_Jump1.isPlaying) audio_Jump1.Pause();
			if(audio_Landing1.isPlaying) audio_Landing1.Pause();
			if(audio_Falling.isPlaying) audio_Falling.Pause();
		}
		if(!GameManager.GetPauseHandler().IsGamePaused() && isPausingAudio) {
			audio_Slide_IsPlaying = false;
			isPausingAudio = false;
			if(audio_Slide.isPlaying) audio_Slide.Pause();
			if(audio_Jump1.isPlaying) audio_Jump1.Pause();
			if(audio_Landing1.isPlaying) audio_Landing1.Pause();
			if(audio_Falling.isPlaying) audio_Falling.Pause();
		}
	}
	
	/// <summary>
	/// Treats a sudden loss of speed between two frames as an impact. With lastVel 40 and curVel 22
	/// the drop is 18, which exceeds velDam03 (15) but not velDam04 (20), so damage is 6; that
	/// gives smoke lasting 3 seconds, a torque loss of 0.12 and, since 6 ≥ minVelocityDamage, 12
	/// health damage.
	/// </summary>
	private void CheckVelocityChanges() {
		int damage = 0;
		if(lastVel - velDam10 > curVel) {
			damage = 20;
		} else if(lastVel - velDam09 > curVel) {
			damage = 18;
		} else if(lastVel - velDam08 > curVel) {
			damage = 16;
		} else if(lastVel - velDam07 > curVel) {
			damage = 14;
		} else if(lastVel - velDam06 > curVel) {
			damage = 12;
		} else if(lastVel - velDam05 > curVel) {
			damage = 10;
		} else if(lastVel - velDam04 > curVel) {
			damage = 8;
		} else if(lastVel - velDam03 > curVel) {
			damage = 6;
		} else if(lastVel - velDam02 > curVel) {
			damage = 4;
		} else if(lastVel - velDam01 > curVel) {
			damage = 2;
		}
		if(damage != 0) {
			DoLandingSmoke(damage);
			LowerTorque(damage);
			LandingDamage(damage);
		}
	}
	
	public void CheckPlayerDeath() {
		if(hpCur <= 0) {
			DoDeath();
		}
	}
	/// <summary>
	/// Nothing happens under god mode or invulnerability. The amount is scaled by the vehicle's
	/// damageResistance and counted in the run's damage stat as an int; a hit that would bring
	/// health to 0 or below applies it and calls DoDeath at once, otherwise a hurt voice plays.
	/// </summary>
	public void DoDamage(float amount) {
		if(!godMode && !isInvulnerable) {
			amount *= this.equippedVehicle.damageResistance;
            GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.HEALTHBAR, 5f);
			statN_LvlDamageTaken += (int)amount;
			if(hpCur - amount <= 0) {
				AddToHPCurrent(-amount,true,false);
				DoDeath();
			} else {
				GameManager.GetAudioHurtVoices().PlayAudio();
				AddToHPCurrent(-amount,true,false);
			}
		}
	}

	
	private void LandingDamage(float amount) {
		if(amount >= minVelocityDamage) {
			amount = amount * 2;
			DoDamage(amount);
		} else if(amount > 0) {
			if(!isHangingTime) {
				GameManager.GetAudioAchievementVoices().PlayAudio();
			}
		}
	}
	private void LowerTorque(int damage) {
		engineTorque -= hitTorqueChange * damage;
		GameManager.GetGameUI().SetCurrentBoost(engineTorque);
	}
	
	/// <summary>
	/// Smoke size equals the damage, and the smoke stops after damage / 2 seconds.
	/// </summary>
	private void DoLandingSmoke(float amount) {
		if(this.velDamSmoke) {
			isWhiteSmokePlaying = true;
			psWhiteSmoke.startSize = amount;
			psWhiteSmoke.emissionRate = 100;
			lastEmissionRate = 100;
			StartCoroutine(DoLandingSmokeNow((amount / 2)));
		}
	}
	
	private IEnumerator DoLandingSmokeNow(float time) {
		yield return new WaitForSeconds(time);
		psWhiteSmoke.emissionRate = 0;
		isWhiteSmokePlaying = false;
	}
	
	/// <summary>
	/// Allowed once per second while grounded, or at any time when forced. The upward force grows
	/// with speed and the JUMP skill: speed 20, speedJump 1500 and skill 0.5 give 3000 × 0.1 × 1500
	/// × 0.5 = 225000. Below speedMinToAddForceToJump the velocity is replaced with 20 along the
	/// sled's forward direction, which is the mini boost the tip in CheckVelocity mentions.
	/// </summary>
	public void DoJump(bool force = false) {
		if((!isJumping && IsGrounded()) || force) {
			isJumping = true;
			
			this.audio_Jump1.pitch = UnityEngine.Random.Range(0.5f,1.5f);
			this.audio_Jump1.Play();
			if(!this.audio_Falling.isPlaying) {
				this.audio_Falling.pitch = UnityEngine.Random.Range(1.1f,1.5f);
				// This speed-based pitch replaces the random pitch set on the line above.
				this.audio_Falling.pitch = this.curVel / (this.slidingPitch * 2f) + 0.5f;
				this.audio_Falling.Play();
			}

            rigidbody.AddForce(transform.up * 3000f * (this.curVel / 200f) * speedJump * GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.JUMP));
			if(curVel < speedMinToAddForceToJump) {
				this.rigidbody.velocity = (this.transform.forward * 20f);
			}
			StartCoroutine(WaitToJump());
		}
	}

	/// <summary>
	/// When rockets are not in use this frame, hides the rocket effects and stops their audio.
	/// </summary>
	private void ManageRockets() {
		if(!isUsingRockets) {
			if(GameManager.GetAudioPlayerRockets().isPlaying) {
				foreach(GameObject fx in rocketBoosterFX) fx.SetActive(false);
				GameManager.GetAudioPlayerRockets().Stop();
			}
		}
	}

	/// <summary>
	/// Fires only in the air, on a vehicle that can use rockets, while the fuel bar allows it.
	/// Thrust is rocketBoostBase × (1 + GRAVITY skill) × the vehicle's rocketPower; a skill of 0
	/// counts as 0.05, giving a factor of 1.05.
	/// </summary>
	private void DoRockets() {
		if(!IsGrounded() && this.equippedVehicle.canUseRockets) {
			if(GameManager.GetOrkRocketFuelBarHandler().CanUseRockets()) {
				this.isUsingRockets = true;
				if(!GameManager.GetAudioPlayerRockets().isPlaying) {
					GameManager.GetAudioPlayerRockets().Play();
				}
				foreach(GameObject fx in rocketBoosterFX) fx.SetActive(true);
				// Fuel is used up by the consumption rate each frame the rockets fire, and
				// CanUseRockets gates further use.
				GameManager.GetOrkRocketFuelBarHandler().AddToCurrentFuel(-GameManager.GetOrkRocketFuelBarHandler().rocketFuelConsumptionRate);

				var baseBoost = GameManager.GetOrkRocketFuelBarHandler().rocketBoostBase;
				var gravity = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.GRAVITY);
				if(gravity == 0) gravity = 0.05f;
				gravity++;
				baseBoost *= gravity;
				
				var rocketBoost = baseBoost * equippedVehicle.rocketPower;
				rigidbody.AddForce(transform.up * rocketBoost);
			} else {
				isUsingRockets = false;
			}
			
		}
	}
	
	/// <summary>
	/// Above speed 20, the field of view eases toward speed × 2.5 only while that target and the
	/// current view are both within 60 to 130: speed 40 aims for 100. Below 20 it eases back to 60.
	/// In first-person mode the camera distance and pitch also ease toward the inner limit and 15,
	/// or the outer limit and 20.
	/// </summary>
	private void IncreatePerspectiveOnVelocity() {
		if (this.curVel > 20f) {
			if (UnityEngine.Camera.main.fieldOfView <= 130f && this.masterCamera.cameraRotationMode != MasterCamera.CameraRotation.DEATH && UnityEngine.Camera.main.fieldOfView >= 60f && this.curVel * 2.5f >= 60f && this.curVel * 2.5f <= 130f) {
				UnityEngine.Camera.main.fieldOfView = Mathf.Lerp(UnityEngine.Camera.main.fieldOfView, this.curVel * 2.5f, Time.deltaTime * 0.2f);
			}
			if (this.masterCamera.cameraRotationMode == MasterCamera.CameraRotation.FP) {
				masterCamera.preferredDistance = Mathf.Lerp(masterCamera.preferredDistance,this.masterCameraScroll.LimitInner, Time.deltaTime * 0.15f);
				Vector3 fpCamAngles = this.masterCameraRotation.transform.localEulerAngles;
				this.masterCameraRotation.transform.localEulerAngles = Vector3.Lerp(fpCamAngles, new Vector3(15, fpCamAngles.y, fpCamAngles.z), Time.deltaTime * 0.05f);
			}
		} else {
			if (this.masterCamera.cameraRotationMode != MasterCamera.CameraRotation.DEATH && UnityEngine.Camera.main.fieldOfView >= 60f) {
				UnityEngine.Camera.main.fieldOfView = Mathf.Lerp(UnityEngine.Camera.main.fieldOfView, 60f, Time.deltaTime * 0.2f);
			}
			if (this.masterCamera.cameraRotationMode == MasterCamera.CameraRotation.FP) {
				masterCamera.preferredDistance = Mathf.Lerp(masterCamera.preferredDistance,this.masterCameraScroll.LimitOuter, Time.deltaTime * 1f);
				Vector3 fpCamAngles = this.masterCameraRotation.transform.localEulerAngles;
				this.masterCameraRotation.transform.localEulerAngles = Vector3.Lerp(fpCamAngles, new Vector3(20, fpCamAngles.y, fpCamAngles.z), Time.deltaTime * 1f);
			}
		}
	}
	
	/// <summary>
	/// Plays a sound and shows the name of the current masterCamera mode; the mode itself is not
	/// changed here.
	/// </summary>
	public void CycleCam() {
		GameManager.GetAudioSFX().PlayAudioSpecific(false, 9);
		if(this.masterCamera.cameraRotationMode == MasterCamera.CameraRotation.FP) {
			GameManager.GetMsgDisplayBonus().DisplayMessage("First Person Cam", Utils.MESSAGESTYLEBONUS.NONE);
		} else if(this.masterCamera.cameraRotationMode == MasterCamera.CameraRotation.DEATH) {
			GameManager.GetMsgDisplayBonus().DisplayMessage(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.MOBILE ? "Pinch to Zoom Cam" : "Scroll Cam" , Utils.MESSAGESTYLEBONUS.NONE);
		} else if(this.masterCamera.cameraRotationMode == MasterCamera.CameraRotation.ORBITALAUTO) {
			GameManager.GetMsgDisplayBonus().DisplayMessage("Auto Cam", Utils.MESSAGESTYLEBONUS.NONE);
		}
	}
	
	/// <summary>
	/// On desktop, grounded input is scaled by sensV and sensH, and steering is reversed on an
	/// unstable sled; in the air the raw axes are used. On mobile, tilt is smoothed relative to the
	/// calibration and clamped to -1..1. Dead zones of 0.15 (steering) and 0.2 (throttle) then set
	/// small values to 0.
	/// </summary>
	private void GetPlayerInput() {
		if(Input.GetKeyDown(KeyCode.G) || Input.GetKeyDown(KeyCode.C)) if(this.isUserInputEnabled) CycleCam();
		if(Utils.GetKonPlatformBasic() != Utils.KONPlatformBasic.MOBILE) {
			if(IsGrounded()) {
				getAxisV = Input.GetAxis("Vertical") * sensV;
				getAxisH = Input.GetAxis("Horizontal") * sensH;
				if(isUnstableSled) getAxisH *= -1;
			} else {
				getAxisV = Input.GetAxis("Vertical");
				getAxisH = Input.GetAxis("Horizontal");
			}
		} else {
			curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, Time.deltaTime / smooth);
			getAxisH = Mathf.Clamp(curAc.x * sensHMobile, -1f, 1f);
			getAxisV = Mathf.Clamp(curAc.y * sensVMobile, -1f, 1f);
		}
		
		if(getAxisH > 0.15f) {
		} else if(getAxisH < -0.15f) {
		} else {
			getAxisH = 0f;
		}
		
		if(getAxisV > 0.2f) {
		} else if(getAxisV < -0.2f) {
		} else {
			getAxisV = 0f;
		}
		
		if(!isUserInputEnabled) {
			getAxisH = 0;
			getAxisV = 0;
		}
		
		if(Utils.GetKonPlatformBasic() != Utils.KONPlatformBasic.MOBILE) {
			// Holding Jump calls DoJump every frame, and WaitToJump limits it to one jump per
			// second; while held in the air it also fires rockets.
			if(Input.GetKeyDown(KeyCode.Space) || Input.GetButton("Jump")) {
				if(isUserInputEnabled) DoJump();
			}
			if((Input.GetKey(KeyCode.Space) || Input.GetButton("Jump")) && isUserInputEnabled) {
				DoRockets();
			} else {
				this.isUsingRockets = false;
			}
		} else {
			if(isUserInputEnabled) {
				// Each active touch calls DoJump every frame, and an upward swipe of more than 100
				// pixels calls it again; DoJump's cooldown decides which call jumps.
				foreach(Touch t in Input.touches) {
					if (t.phase == TouchPhase.Began) {
						startTouchPos = t.position;
					}
					
					if (t.phase == TouchPhase.Moved) {
						if (t.position.y > startTouchPos.y + 100f) {
							DoJump();
						}
					}
					
					DoJump();
				}
			}
		}
	}
	
	private void MoveGuiUpdate() {
		IncreatePerspectiveOnVelocity();
	}
	

	/// <summary>
	/// Turns the sled toward its direction of travel above speed 5, keeping the current
	/// quaternion's z component and 80% of its x component, and blending by
	/// turnBackToStraightSensitivity each frame.
	/// </summary>
	private void AutoRotateToDirectionMoving() {
		Quaternion newRot = Quaternion.identity;
		
		if(rigidbody.velocity.magnitude > 0) {
			if(rigidbody.velocity.magnitude > 0) {
				newRot = Quaternion.LookRotation(rigidbody.velocity);
			}
		}
		if(this.curVel > 5) {
			newRot.z = this.transform.rotation.z;
			newRot.x = this.transform.rotation.x * 0.8f;
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, newRot, turnBackToStraightSensitivity);
		}
	}
	
	/// <summary>
	/// Above max RPM, picks the lowest gear whose ratio keeps the front-left wheel under max RPM;
	/// below min RPM, picks the highest gear that keeps it above min RPM. If no gear fits, the
	/// current gear stays.
	/// </summary>
	private void ShiftGears() {
		int appropriateGear = currentGear;
		
		if(curEngineRPM >= maxEngineRPM) {
			for(int i=0; i < gearRatio.Length; i++) {
				if(frontLeftWheel.rpm * gearRatio[i] < maxEngineRPM) {
					appropriateGear = i;
					break;
				}
			}
			currentGear = appropriateGear;
		}
		if(curEngineRPM <= minEngineRPM) {
			appropriateGear = currentGear;
			for(int j=gearRatio.Length-1; j>=0; j--) {
				if(frontLeftWheel.rpm * gearRatio[j] > minEngineRPM) {
					appropriateGear = j;
					break;
				}
			}
			currentGear = appropriateGear;
		}
	}
	
	/// <summary>
	/// Engine RPM is the average RPM of the five wheels times the current gear ratio. Each wheel
	/// gets engineTorque / ratio × throttle, so throttle 0 means no drive torque. Steering rotates
	/// about world up, at half rate in the air; with no steering input the sled turns toward its
	/// direction of travel.
	/// </summary>
	private void SledMotion() {
		curEngineRPM = (frontLeftWheel.rpm + frontRightWheel.rpm + rearLeftWheel.rpm + rearRightWheel.rpm + rearRearWheel.rpm)/5f * gearRatio[currentGear];
		
		if(curEngineRPM > maxEngineRPM || curEngineRPM < maxEngineRPM) {
			ShiftGears();
		}
		
		frontLeftWheel.motorTorque = (engineTorque / gearRatio[currentGear]) * getAxisV;
		frontRightWheel.motorTorque = (engineTorque / gearRatio[currentGear]) * getAxisV;
		rearLeftWheel.motorTorque = (engineTorque / gearRatio[currentGear]) * getAxisV;
		rearRightWheel.motorTorque = (engineTorque / gearRatio[currentGear]) * getAxisV;
		rearRearWheel.motorTorque = (engineTorque / gearRatio[currentGear]) * getAxisV;
		
		if(getAxisH == 0) {
			AutoRotateToDirectionMoving();			
		} else {
			if(IsGrounded()) {
				transform.Rotate(Vector3.up * getAxisH * turnSensitivity * Time.deltaTime * equippedVehicle.steeringSensitivity, Space.World);
			} else {
				transform.Rotate(Vector3.up * getAxisH * turnSensitivity * Time.deltaTime * equippedVehicle.steeringSensitivity / 2f, Space.World);
			}
		}
	}
	
	/// <summary>
	/// Shows the mini boost tip at most every ten seconds, only while slow, grounded and within the
	/// first 2500 units of z.
	/// </summary>
	private void CheckVelocity() {
		if(curVel < speedMinToAddForceToJump) {
			if(canShowMiniBoostTip) { 
				if(this.transform.position.z < 2500 && IsGrounded()) {
					canShowMiniBoostTip = false;
					msgDisplay.DisplayMessage("Press Jump to Mini Boost!", Utils.MESSAGESTYLE.NONE);
					StartCoroutine(WaitToShowMiniBoostTip());
				}
			}
		}
	}
	
	private IEnumerator WaitToShowMiniBoostTip() {
		yield return new WaitForSeconds(10f); // how long between tooltip messages
		canShowMiniBoostTip = true;
	}
	private IEnumerator WaitToJump() {
		yield return new WaitForSeconds(1f);
		isJumping = false;
	}
}

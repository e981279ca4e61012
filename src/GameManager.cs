/*
 * Keeps one persistent GameManager that holds per-round state (money, a coins-used flag, the
 * in-game flag and volume levels) and serves as a static lookup hub for objects in the loaded
 * scene. Many static getters share one pattern: return the cached field if Unity reports it
 * non-null, otherwise find a GameObject by its exact name, take its component, store it and return
 * it. Because the manager survives scene loads while scene objects do not, a destroyed reference
 * compares equal to null and is looked up again in the new scene. Awake makes sure a pause handler
 * exists, picks up the tooltip handler if present, sets the in-game flag and starts the Amazon
 * services for the Kindle merchant. GameOver resets round state and then destroys the player
 * before loading the menu or the results scene.
 */
using UnityEngine; 

/// <summary>
/// Every static accessor reads and writes fields on Singleton&lt;GameManager&gt;.Instance rather
/// than on static fields, so all state lives on that single component instance.
/// </summary>
public class GameManager : Singleton<GameManager> {

	/// <summary>
	/// Unity serializes public fields, so a value set in the inspector replaces the 2.36 default
	/// and is what GetVersion returns.
	/// </summary>
	public float appVersion = 2.36f; //GetVersion

	/// <summary>
	/// AddMoney adds the amount as given, so a negative amount lowers it; GameOver sets it back to
	/// 0 at the end of each round.
	/// </summary>
	public int money; //SetMoney // AddMoney

	/// <summary>
	/// Filled by GetPlayerMovement from the PlayerMovement component on the player object, and
	/// reused while that component exists.
	/// </summary>
	public PlayerMovement pMove; 

	/// <summary>
	/// GetPlayer fills this by searching for "Player_Prefab"; GameOver destroys that object, after
	/// which the field compares null and the next call searches again.
	/// </summary>
	public GameObject player; //GetPlayer
	public GameObject playerVehiclesParent; //GetPlayerVehicleParent

	/// <summary>
	/// Read in Awake: only the AMAZONKINDLE value starts the Amazon SDK.
	/// </summary>
	public Utils.MERCHANT merchant; //GetMerchant

	public bool hasUsedCoinsThisRound; //GetHasUsedCoinsThisRound //SetHasUsedCoinsThisRound

	public bool isDemo; //IsDEmo

	/// <summary>
	/// Recomputed from the loaded scene's name in Awake, after each scene load and on every
	/// IsInGame call, so it is not meant to be set by hand.
	/// </summary>
	public bool isInGame; 
	public bool isDebugMode; //IsDebugMode

	/// <summary>
	/// Handler references from here down can be assigned in the inspector; otherwise each is filled
	/// on first use by its getter and refetched once the scene holding it unloads.
	/// </summary>
	public StatSubmissionHandler statSubmissionHandler;
	public PauseHandler pauseHandler; //GetPauseHandler
	public ToolTipHandler ttHandler; //GetToolTipHandler
	public QuestsHandler questsHandler; //GetQuestsHandler
	public QuestsSkinnyBobby questsSkinnyBobby; //GetQuestsSkinnyBob...
	public SpawnHandler spawnHandler; //GetSpawnHandler
	public Collectibles_Handler colHandler; //GetCollectiblesHandler
	public PotionsHandler potionsHandler; //GetPotionsHandler
	public VehiclesHandler vehiclesHandler;
	public PoolingHandler poolingHandler; //GetPoolingHandler
	public SkillsHandler skillsHandler; //GetSkillsHandler
	public ShopHandler shopHandler; //GetShopHandler
	public MasterCamera masterCamera; //GetMasterCamera
	public MCScroll masterCamScroller; //GetMasterCamScroller
	public DeathHitGroundManager deathHitGroundManager; //GetDeath...
	public MsgDisplay msgDisplay; //GetMsgDisplay
	public MsgDisplayBonus msgDisplayBonus; //GetMsgDisplayBonus...
	public InGameUIHandler gameUI; //GetGameUI
	public OrkHPBarHandler orkHPBar; //GetOrkHPBarHandler
	public OrkRocketFuelBarHandler orkRocketBar; //GetOrkRocketFuelBarHandler
	public BuffsHandler buffsHandler; //GetBuffsHandler

	/// <summary>
	/// Unlike most handlers, these two are created on demand under "SystemStuff" when the scene has
	/// none.
	/// </summary>
	public ResultBigPotHandler resultBigPotHandler; //GetResultBigPotHandler
	public ResultSkinnyBobbyHandler resultSkinnyBobbyHandler; //GetResultSkinnyBobbyHandler

	/* S001 SOUNDS */ 
	public AudioSource audioRockets;   //GetAudioPlayerRockets
	/// <summary>
	/// Audio references are found by fixed object names starting with "Audio_", and the names must
	/// match exactly, including case, as in "Audio_UnPause".
	/// </summary>
	public AudioSource audioAmbientWind; //GetAudioAmbientWind
	public AudioSource audioRagDollSlide; //GetAudioRagDollSlide
	public AudioSource audioDeathMusic; //GetAudioPlayerDeathMusic
	public RandomAudioGenerator audioSFX; //GetAudioSFX
	public RandomAudioGenerator audioTrinketVoices; //GetAudioTrinketVoices
	public RandomAudioGenerator audioHighSpeedVoices; //GetAudioHighSpeedVoices
	public RandomAudioGenerator audioFlyingVoices; //GetAudioFlyingVoices
	public RandomAudioGenerator audioAchievementVoices; //GetAudioAchievementVoices
	public AudioSource audioAchievementSong; //GetAudioAchievementSong
	public RandomAudioGenerator audioHurtVoices; //GetAudioHurtVoices
	public RandomAudioGenerator audioPitchUp; //GetAudioPitchUp
	public RandomAudioGenerator audioMusic;
	public RandomAudioGenerator audioCoins; //GetAudioCoins
	public GameObject audioUnpause; //GetAudioUnpause
	public GameObject audioPause; //GetAudioPause

	/// <summary>
	/// The volume setters store the value as given; nothing in this class applies these levels to
	/// the audio sources above.
	/// </summary>
	public float volumeSfx = 1;
	public float volumeMusic = 1;
	/* E001 SOUNDS*/ 

	public AchievementManager achievementManager; //GetAchievementManager
	public MiniGameHandler miniGameHandler; //GetMiniGameHandler
	public SpinMiniGameHandler spinMiniGameHandler; //GetSpinMiniGameHandler
	public Light directionalLight; //GetDirectionalLight
	/// <summary>
	/// Nullable so that "not yet recorded" is distinct from a recorded intensity of 0.
	/// </summary>
	public float? directionalLightOriginalIntensity; //GetDirectionalLightIntensity
	public Skidmarks skidMarks; //GetSkidMarks
	public TerrainPager terrainPager; //GetTerrainPager
	public SystemControlHandler systemControlHandler; //GetSystemControlHandler
	public GameObject ragDoll; //GetRagDoll

	/// <summary>
	/// Private, so callers reach it only through GetSceneSwitcher, which GameOver uses to change
	/// scenes.
	/// </summary>
	private SceneSwitcher sceneSwitcher; //GetSceneSwitcher

	public BattleHandler battleHandler; //GetBattleHandler
	public DemoHandler demoHandler; //GetDemoHandler
	public GameObject pnlDemoBoxBoost; //GetPNLDemoBoxBoost
	public FXCaster fxCaster; //GetFXCaster

	/// <summary>
	/// Protected so outside code cannot call new on it; Unity creates MonoBehaviours itself.
	/// </summary>
	protected GameManager() {
	}
	
	/// <summary>
	/// Runs the setup in order: persistence first, then the pause handler, the optional tooltip
	/// handler, the in-game flag and finally the Amazon SDK.
	/// </summary>
	void Awake() {
		// Keeps this GameObject alive across scene loads, which is why the cached scene references
		// can go stale and every getter rechecks them for null.
		DontDestroyOnLoad(this); 

		// Called before anything else so that a pause handler exists from the start, found in the
		// scene or created if the scene lacks one.
		AssignPauseHandler();

		//Try Get ToolTip Handler
		if(GameObject.Find("ToolTipHandler") != null) {
			// The guard lets scenes without a ToolTipHandler object start; the field then stays
			// null until GetToolTipHandler is called in a scene that has one.
			this.ttHandler = GameObject.Find("ToolTipHandler").GetComponent<ToolTipHandler>();
		}

		SetIsInGame();

		InitAmazonSDK();

	}

	/// <summary>
	/// The ready and not-ready handlers are subscribed before Init is called, so the events that
	/// initialization raises reach them; other merchants skip the SDK entirely.
	/// </summary>
	private void InitAmazonSDK(){

		if(GetMerchant() == Utils.MERCHANT.AMAZONKINDLE){
			AGSClient.ServiceReadyEvent += this.serviceReadyHandler;
			AGSClient.ServiceNotReadyEvent += this.serviceNotReadyHandler;
			AGSClient.Init(true, true, false);
		}

	}
	
	/// <summary>
	/// Only logs the failure; the error text passed in is not used.
	/// </summary>
	private void serviceNotReadyHandler(string error)
	{
		Debug.Log("Amazon Service is not ready");
	}

	/// <summary>
	/// Only logs; no other state in this class depends on the service becoming ready.
	/// </summary>
	private void serviceReadyHandler()
	{
		Debug.Log("Amazon Service is ready");
	}



	//Manage GameOver Logic here..
	public static void GameOver(bool goToMenu){

		// Round state is cleared before leaving because this object persists. Otherwise coins-used,
		// money and a pause from the in-game menu would carry into the next round. Money is already
		// zero when the results scene loads.
		GameManager.GetPauseHandler().PauseGame(false);
		GameManager.SetHasUsedCoinsThisRound(false);
		GameManager.SetMoney(0);
		
		// A Yeti sled equipped at game over is swapped back to the base sled, so the next round
		// starts on the base sled; any other vehicle stays equipped.
		if(GameManager.GetVehiclesHandler().equippedVehicleName == Utils.VehicleNames.YETISLED){
			GameManager.GetVehiclesHandler().SetEquippedVehicle(Utils.VehicleNames.BASESLED);
		}

		// GetPlayer searches by name if the cache is empty, so a player that cannot be found is
		// skipped rather than destroyed; Unity performs the Destroy at the end of the current
		// frame.
		if(GameManager.GetPlayer() != null){
			UnityEngine.Object.Destroy(GameManager.GetPlayer());
		}

		// goToMenu true loads MENU and false loads ZONE1RESULTS; the load runs after the resets so
		// the new scene sees the cleared values.
		GameManager.GetSceneSwitcher().LoadLevel( goToMenu ? Utils.GAMESCENES.MENU : Utils.GAMESCENES.ZONE1RESULTS );

	}


	public static bool GetHasUsedCoinsThisRound(){
		return Singleton<GameManager>.Instance.hasUsedCoinsThisRound;
	}

	public static void SetHasUsedCoinsThisRound(bool state){
		Singleton<GameManager>.Instance.hasUsedCoinsThisRound = state;
	}

	public static float GetVersion(){
		return Singleton<GameManager>.Instance.appVersion; 
	}

	/// <summary>
	/// InitAmazonSDK reads this during Awake, so the merchant must already be set in the inspector
	/// by the time the object wakes.
	/// </summary>
	public static Utils.MERCHANT GetMerchant(){
		return Singleton<GameManager>.Instance.merchant;  
	}

	/// <summary>
	/// Sets isInGame when the loaded scene is the game scene and clears it in any other scene.
	/// </summary>
	private static void SetIsInGame(){
		// The comparison uses whatever name Utils.GetSceneName maps GAME to, so that mapping must
		// match the real scene name or the flag stays false everywhere.
		Singleton<GameManager>.Instance.isInGame = Application.loadedLevelName == Utils.GetSceneName(Utils.GAMESCENES.GAME); 
	}

	/// <summary>
	/// Unity sends this message after each scene load, and the object persists between scenes, so
	/// the flag follows every scene change.
	/// </summary>
	void OnLevelWasLoaded(){
		SetIsInGame();
	}
	
	public static bool IsDemo(){
		return Singleton<GameManager>.Instance.isDemo; 
	}

	public static bool IsDebugMode(){
		return Singleton<GameManager>.Instance.isDebugMode; 
	}
	
	/// <summary>
	/// Overwrites the total outright, where AddMoney adds to it; for example money 40 then
	/// SetMoney(0) gives 0, while AddMoney(15) gives 55.
	/// </summary>
	public static void SetMoney(int amount){
		Singleton<GameManager>.Instance.money = amount; 
	}

	public static void AddMoney(int amount){
		Singleton<GameManager>.Instance.money += amount; 
	}
	
	public static int GetMoney(){
		return Singleton<GameManager>.Instance.money; 
	}

	/// <summary>
	/// No component lookup follows the search, so this returns null instead of failing when the
	/// player is absent; GameObject.Find only sees active objects, so an inactive player is not
	/// found.
	/// </summary>
	public static GameObject GetPlayer(){
		if(Singleton<GameManager>.Instance.player != null) return Singleton<GameManager>.Instance.player; 
		return Singleton<GameManager>.Instance.player = GameObject.Find("Player_Prefab");  
	}

	/// <summary>
	/// Same cache-or-find pattern as GetPlayer, returning null when no active "VehiclesParent"
	/// exists.
	/// </summary>
	public static GameObject GetPlayerVehicleParent(){
		if(Singleton<GameManager>.Instance.playerVehiclesParent != null) return Singleton<GameManager>.Instance.playerVehiclesParent; 
		return Singleton<GameManager>.Instance.playerVehiclesParent = GameObject.Find("VehiclesParent");  
	}



	/// <summary>
	/// Returns null when there is no player; when the player exists but lacks PlayerMovement, the
	/// field stays null and the lookup is repeated on the next call.
	/// </summary>
	public static PlayerMovement GetPlayerMovement(){
		//if pMove var is set, then return..
		if(Singleton<GameManager>.Instance.pMove != null)
			return Singleton<GameManager>.Instance.pMove; 
		//else check if player obj is set
		if(GameManager.GetPlayer() != null){
			Singleton<GameManager>.Instance.pMove = GetPlayer().GetComponent<PlayerMovement>(); 
		}

		return Singleton<GameManager>.Instance.pMove; 
	}

	/// <summary>
	/// Like most getters below, this calls GetComponent on the result of Find, so it needs an
	/// active object named exactly "BattleHandler" in the loaded scene when the cache is empty.
	/// </summary>
	public static BattleHandler GetBattleHandler(){
		if(Singleton<GameManager>.Instance.battleHandler != null) return Singleton<GameManager>.Instance.battleHandler; 
		return Singleton<GameManager>.Instance.battleHandler = GameObject.Find("BattleHandler").GetComponent<BattleHandler>(); 
	}

	public static DemoHandler GetDemoHandler(){
		if(Singleton<GameManager>.Instance.demoHandler != null) return Singleton<GameManager>.Instance.demoHandler; 
		return Singleton<GameManager>.Instance.demoHandler = GameObject.Find("DemoHandler").GetComponent<DemoHandler>(); 
	}

	/// <summary>
	/// Taken from the in-game UI rather than found by name, so it depends on GetGameUI having found
	/// the "Ngui" object.
	/// </summary>
	public static GameObject GetPnlDemoBoxBoost(){
		if(Singleton<GameManager>.Instance.pnlDemoBoxBoost != null) return Singleton<GameManager>.Instance.pnlDemoBoxBoost; 
		return Singleton<GameManager>.Instance.pnlDemoBoxBoost = GetGameUI().pnlDemoBoxBoost; 
	}

	public static FXCaster GetFxCaster(){
		if(Singleton<GameManager>.Instance.fxCaster != null) return Singleton<GameManager>.Instance.fxCaster; 
		return Singleton<GameManager>.Instance.fxCaster = GameObject.Find("FXCaster").GetComponent<FXCaster>();
	}

	public static SystemControlHandler GetSystemControlHandler(){
		if(Singleton<GameManager>.Instance.systemControlHandler != null) return Singleton<GameManager>.Instance.systemControlHandler; 
		return Singleton<GameManager>.Instance.systemControlHandler = GameObject.Find("SystemControlHandler").GetComponent<SystemControlHandler>(); 
	}

	/// <summary>
	/// The platform is tested on every call, but each branch assigns only while the field is null,
	/// so whichever pager is found first stays cached until it is destroyed.
	/// </summary>
	public static TerrainPager GetTerrainPager(){
		//if we are on mobile, web or in the windows editor show Mobile Handler
		if(Utils.GetPelrinixPlatformBasic() == Utils.PELRINIXPlatformBasic.MOBILE || 
		   Utils.GetPelrinixPlatformBasic() == Utils.PELRINIXPlatformBasic.WEB || 
		   Application.platform == RuntimePlatform.WindowsEditor ){
			
			// Mobile, web and the Windows editor use "TerrainPagerMobile"; for example a Windows
			// editor session picks the mobile pager even though it runs on desktop, and every
			// other platform looks for "TerrainPagerHD".
			if(Singleton<GameManager>.Instance.terrainPager == null)
				Singleton<GameManager>.Instance.terrainPager = GameObject.Find("TerrainPagerMobile").GetComponent<TerrainPager>(); 
		}
		//else show hd terrain
		else {
			if(Singleton<GameManager>.Instance.terrainPager == null)
				Singleton<GameManager>.Instance.terrainPager = GameObject.Find("TerrainPagerHD").GetComponent<TerrainPager>(); 
		}

		return Singleton<GameManager>.Instance.terrainPager; 
	}

	/// <summary>
	/// Returns a GameObject without taking a component, so it gives null instead of failing when
	/// "ArmatureRagdoll" is not in the scene.
	/// </summary>
	public static GameObject GetRagDoll(){
		if(Singleton<GameManager>.Instance.ragDoll == null){
			Singleton<GameManager>.Instance.ragDoll = GameObject.Find("ArmatureRagdoll"); 
		}

		return Singleton<GameManager>.Instance.ragDoll; 
	}

	public static Skidmarks GetSkidMarks(){
		if(Singleton<GameManager>.Instance.skidMarks != null) return Singleton<GameManager>.Instance.skidMarks; 
		return Singleton<GameManager>.Instance.skidMarks = GameObject.Find("SkidMarks").GetComponent<Skidmarks>(); 
	}
	
	public static float GetDirectionalLightIntensity(){
		// The original intensity is recorded inside GetDirectionalLight, when it finds the light or,
		// for a light set in the inspector, on its first call. After a scene load the light is
		// found again and the recorded value is replaced with the new light's intensity.
		if(!Singleton<GameManager>.Instance.directionalLightOriginalIntensity.HasValue) GetDirectionalLight(); 
		// Comparing a nullable float to null is the same test as HasValue, and 0 is returned when
		// nothing is recorded.
		if(Singleton<GameManager>.Instance.directionalLightOriginalIntensity != null) 
			return Singleton<GameManager>.Instance.directionalLightOriginalIntensity.Value;
		return 0; 
	}

	/// <summary>
	/// Finds the light by name only while the cached reference is null, and returns the Light
	/// component itself so callers can change its intensity.
	/// </summary>
	public static Light GetDirectionalLight(){
		if(Singleton<GameManager>.Instance.directionalLight == null){
			Singleton<GameManager>.Instance.directionalLight = GameObject.Find("DirectionalLight").GetComponent<Light>(); 
			// Recorded at the moment the light is found, so a later dimming does not change it: a
			// light found at 1.2 and then dimmed to 0.3 still reports 1.2 from
			// GetDirectionalLightIntensity.
			Singleton<GameManager>.Instance.directionalLightOriginalIntensity = Singleton<GameManager>.Instance.directionalLight.intensity; 
		}
		if(!Singleton<GameManager>.Instance.directionalLightOriginalIntensity.HasValue)
			Singleton<GameManager>.Instance.directionalLightOriginalIntensity = Singleton<GameManager>.Instance.directionalLight.intensity; 

		return Singleton<GameManager>.Instance.directionalLight; 
	}

	public static SpinMiniGameHandler GetSpinMiniGameHandler(){
		if(Singleton<GameManager>.Instance.spinMiniGameHandler != null) return Singleton<GameManager>.Instance.spinMiniGameHandler; 
		return Singleton<GameManager>.Instance.spinMiniGameHandler = GameObject.Find("SpinMiniGameHandler").GetComponent<SpinMiniGameHandler>(); 
	}

	public static MiniGameHandler GetMiniGameHandler(){
		if(Singleton<GameManager>.Instance.miniGameHandler != null) return Singleton<GameManager>.Instance.miniGameHandler; 
		return Singleton<GameManager>.Instance.miniGameHandler = GameObject.Find("MiniGameHandler").GetComponent<MiniGameHandler>(); 
	}

	/// <summary>
	/// One of the few lookups guarded against a missing object: it returns null rather than
	/// failing, and it repeats the search on every call while the field is null.
	/// </summary>
	public static AchievementManager GetAchievementManager(){
		if(Singleton<GameManager>.Instance.achievementManager == null && GameObject.Find("AchievementManager") != null)
			Singleton<GameManager>.Instance.achievementManager = GameObject.Find("AchievementManager").GetComponent<AchievementManager>(); 
		return Singleton<GameManager>.Instance.achievementManager; 
	}

	/// <summary>
	/// When the cache is empty this either reuses an existing "ResultSkinnyBobbyHandler" object or
	/// builds one, so repeated calls after a reference is lost find the earlier object by name
	/// instead of creating a duplicate.
	/// </summary>
	public static ResultSkinnyBobbyHandler GetResultSkinnyBobbyHandler(){

		//1)set skinny obj handler
		if(Singleton<GameManager>.Instance.resultSkinnyBobbyHandler == null){
			//1a) if skinny handler obj DNE, then create it
			if(GameObject.Find("ResultSkinnyBobbyHandler") == null){
				// Creating the object needs an active "SystemStuff" object to parent it to; the
				// new object then lives and dies with that parent.
				GameObject skinnyBobbyObj = new GameObject();
				skinnyBobbyObj.name = "ResultSkinnyBobbyHandler";
				skinnyBobbyObj.transform.parent = GameObject.Find("SystemStuff").transform;

				// AddComponent returns the new handler, so the cache is filled without a second
				// search.
				Singleton<GameManager>.Instance.resultSkinnyBobbyHandler = skinnyBobbyObj.AddComponent<ResultSkinnyBobbyHandler>(); 	
			}
			//1b) else copy the obj  
			else{
				Singleton<GameManager>.Instance.resultSkinnyBobbyHandler = GameObject.Find("ResultSkinnyBobbyHandler").GetComponent<ResultSkinnyBobbyHandler>(); 
			}
		}

		return Singleton<GameManager>.Instance.resultSkinnyBobbyHandler;

	}

	//GetResultBigPotHandler()
	public static ResultBigPotHandler GetResultBigPotHandler(){
		//2) if handler is not set 
		if(Singleton<GameManager>.Instance.resultBigPotHandler == null){
			//2A) if bigpot obj dne then create it
			if(GameObject.Find("ResultBigPotHandler") == null){
				// Same create-or-reuse steps as the Skinny Bobby handler, keyed on the name
				// "ResultBigPotHandler" and likewise parented under "SystemStuff".
				GameObject bigpotObj = new GameObject();
				bigpotObj.name = "ResultBigPotHandler";
				bigpotObj.transform.parent = GameObject.Find("SystemStuff").transform;

				Singleton<GameManager>.Instance.resultBigPotHandler = bigpotObj.AddComponent<ResultBigPotHandler>(); 
			}
			//2B) else copy its handler
			else{
				Singleton<GameManager>.Instance.resultBigPotHandler = GameObject.Find("ResultBigPotHandler").GetComponent<ResultBigPotHandler>(); 
			}
		}

		return Singleton<GameManager>.Instance.resultBigPotHandler; 
	}

	public static float GetVolumeSfx(){
		return Singleton<GameManager>.Instance.volumeSfx; 
	}

	public static float GetVolumeMusic(){
		
		return Singleton<GameManager>.Instance.volumeMusic; 
	}

	/// <summary>
	/// No range is enforced here, so whatever scale callers pass, such as 0 to 1, is stored
	/// unchanged.
	/// </summary>
	public static void SetVolumeSfx(float amount){
		Singleton<GameManager>.Instance.volumeSfx = amount; 
	}

	public static void SetVolumeMusic(float amount){
		Singleton<GameManager>.Instance.volumeMusic = amount; 
	}

	/// <summary>
	/// The audio getters from here on follow the cache-or-find pattern and need their named object
	/// present when the cache is empty.
	/// </summary>
	public static AudioSource GetAudioPlayerRockets(){
		if(Singleton<GameManager>.Instance.audioRockets != null) return Singleton<GameManager>.Instance.audioRockets; 
		return Singleton<GameManager>.Instance.audioRockets = GameObject.Find("Audio_Player_Rockets").GetComponent<AudioSource>(); 
	}

	public static AudioSource GetAudioRagDollSlide(){
		if(Singleton<GameManager>.Instance.audioRagDollSlide != null) return Singleton<GameManager>.Instance.audioRagDollSlide; 
		return Singleton<GameManager>.Instance.audioRagDollSlide = GameObject.Find("Audio_RagDollSlide").GetComponent<AudioSource>(); 
	}

	public static AudioSource GetAudioPlayerDeathMusic(){
		if(Singleton<GameManager>.Instance.audioDeathMusic != null) return Singleton<GameManager>.Instance.audioDeathMusic; 
		return Singleton<GameManager>.Instance.audioDeathMusic = GameObject.Find("Audio_PlayerDeathMusic").GetComponent<AudioSource>(); 
	}
	
	public static AudioSource GetAudioAmbientWind(){
		if(Singleton<GameManager>.Instance.audioAmbientWind != null) return Singleton<GameManager>.Instance.audioAmbientWind; 
		return Singleton<GameManager>.Instance.audioAmbientWind = GameObject.Find("Audio_AmbientWind").GetComponent<AudioSource>(); 
	}

	public static RandomAudioGenerator GetAudioTrinketVoices(){
		if(Singleton<GameManager>.Instance.audioTrinketVoices != null) return Singleton<GameManager>.Instance.audioTrinketVoices; 
		return Singleton<GameManager>.Instance.audioTrinketVoices = GameObject.Find("Audio_Trinket_Voices").GetComponent<RandomAudioGenerator>(); 
	}

	public static RandomAudioGenerator GetAudioHighSpeedVoices(){
		if(Singleton<GameManager>.Instance.audioHighSpeedVoices != null) return Singleton<GameManager>.Instance.audioHighSpeedVoices; 
		return Singleton<GameManager>.Instance.audioHighSpeedVoices = GameObject.Find("Audio_HighSpeed_Voices").GetComponent<RandomAudioGenerator>(); 
	}

	public static RandomAudioGenerator GetAudioFlyingVoices(){
		if(Singleton<GameManager>.Instance.audioFlyingVoices != null) return Singleton<GameManager>.Instance.audioFlyingVoices; 
		return Singleton<GameManager>.Instance.audioFlyingVoices = GameObject.Find("Audio_Flying_Voices").GetComponent<RandomAudioGenerator>(); 
	}

	public static RandomAudioGenerator GetAudioAchievementVoices(){
		if(Singleton<GameManager>.Instance.audioAchievementVoices != null) return Singleton<GameManager>.Instance.audioAchievementVoices; 
		return Singleton<GameManager>.Instance.audioAchievementVoices = GameObject.Find("Audio_Achievement_Voices").GetComponent<RandomAudioGenerator>(); 
	}

	public static AudioSource GetAudioAchievementSong(){
		if(Singleton<GameManager>.Instance.audioAchievementSong != null) return Singleton<GameManager>.Instance.audioAchievementSong; 
		return Singleton<GameManager>.Instance.audioAchievementSong = GameObject.Find("Audio_Achievement_Music").GetComponent<AudioSource>(); 
	}

	public static RandomAudioGenerator GetAudioHurtVoices(){
		if(Singleton<GameManager>.Instance.audioHurtVoices != null) return Singleton<GameManager>.Instance.audioHurtVoices; 
		return Singleton<GameManager>.Instance.audioHurtVoices = GameObject.Find("Audio_Hurt_Voices").GetComponent<RandomAudioGenerator>(); 
	}

	public static RandomAudioGenerator GetAudioPitchUp(){
		if(Singleton<GameManager>.Instance.audioPitchUp != null) return Singleton<GameManager>.Instance.audioPitchUp; 
		return Singleton<GameManager>.Instance.audioPitchUp = GameObject.Find("Audio_PitchUp").GetComponent<RandomAudioGenerator>(); 
	}

	public static RandomAudioGenerator GetAudioSFX(){
		if(Singleton<GameManager>.Instance.audioSFX != null) return Singleton<GameManager>.Instance.audioSFX; 
		return Singleton<GameManager>.Instance.audioSFX = GameObject.Find("Audio_FX").GetComponent<RandomAudioGenerator>(); 
	}

	public static RandomAudioGenerator GetAudioMusic(){
		if(Singleton<GameManager>.Instance.audioMusic != null) return Singleton<GameManager>.Instance.audioMusic; 
		return Singleton<GameManager>.Instance.audioMusic = GameObject.Find("Audio_MusicHandler").GetComponent<RandomAudioGenerator>(); 
	}

	public static RandomAudioGenerator GetAudioCoins(){
		if(Singleton<GameManager>.Instance.audioCoins != null) return Singleton<GameManager>.Instance.audioCoins; 
		return Singleton<GameManager>.Instance.audioCoins = GameObject.Find("Audio_Coin_Sounds").GetComponent<RandomAudioGenerator>(); 
	}

	/// <summary>
	/// Returns the GameObject rather than an AudioSource, so it yields null rather than failing
	/// when "Audio_Pause" is absent.
	/// </summary>
	public static GameObject GetAudioPause(){
		if(Singleton<GameManager>.Instance.audioPause != null) return Singleton<GameManager>.Instance.audioPause; 
		return Singleton<GameManager>.Instance.audioPause = GameObject.Find("Audio_Pause"); 
	}

	public static GameObject GetAudioUnpause(){
		if(Singleton<GameManager>.Instance.audioUnpause != null) return Singleton<GameManager>.Instance.audioUnpause; 
		return Singleton<GameManager>.Instance.audioUnpause = GameObject.Find("Audio_UnPause"); 
	}

	public static BuffsHandler GetBuffsHandler(){
		if(Singleton<GameManager>.Instance.buffsHandler != null) return Singleton<GameManager>.Instance.buffsHandler; 
		return Singleton<GameManager>.Instance.buffsHandler = GameObject.Find("BuffsHandler").GetComponent<BuffsHandler>(); 
	}

	public static OrkRocketFuelBarHandler GetOrkRocketFuelBarHandler(){
		if(Singleton<GameManager>.Instance.orkRocketBar != null) return Singleton<GameManager>.Instance.orkRocketBar; 
		return Singleton<GameManager>.Instance.orkRocketBar = GameObject.Find("OrkRocketFuelBarHandler").GetComponent<OrkRocketFuelBarHandler>(); 
	}

	public static OrkHPBarHandler GetOrkHPBarHandler(){
		if(Singleton<GameManager>.Instance.orkHPBar != null) return Singleton<GameManager>.Instance.orkHPBar; 
		return Singleton<GameManager>.Instance.orkHPBar = GameObject.Find("OrkHPBarHandler").GetComponent<OrkHPBarHandler>(); 
	}

	/// <summary>
	/// The only getter that checks both the object and its component before caching, so it returns
	/// null in scenes without an InGameUIHandler on "Ngui"; "Ngui" is searched up to three times
	/// per call.
	/// </summary>
	public static InGameUIHandler GetGameUI(){

		if( Singleton<GameManager>.Instance.gameUI == null 
		 	&& GameObject.Find("Ngui") != null 
		 	&& GameObject.Find("Ngui").GetComponent<InGameUIHandler>() != null){			
			Singleton<GameManager>.Instance.gameUI = GameObject.Find("Ngui").GetComponent<InGameUIHandler>(); 
		}
	
		return Singleton<GameManager>.Instance.gameUI; 
	}

	public static MasterCamera GetMasterCamera(){
		if(Singleton<GameManager>.Instance.masterCamera != null) return Singleton<GameManager>.Instance.masterCamera;
		return Singleton<GameManager>.Instance.masterCamera = GameObject.Find("MasterCamera").GetComponent<MasterCamera>(); 
	}

	public static MCScroll GetMasterCamScroller(){
		if(Singleton<GameManager>.Instance.masterCamScroller != null) return Singleton<GameManager>.Instance.masterCamScroller;
		// Read from the MasterCamera's own GameObject, so it needs GetMasterCamera to succeed
		// first.
		return Singleton<GameManager>.Instance.masterCamScroller = GetMasterCamera().gameObject.GetComponent<MCScroll>(); 
	}

	public static DeathHitGroundManager GetDeathHitGroundManager(){
		if(Singleton<GameManager>.Instance.deathHitGroundManager != null) return Singleton<GameManager>.Instance.deathHitGroundManager; 
		return Singleton<GameManager>.Instance.deathHitGroundManager = GameObject.Find("DeathHitGroundManager").GetComponent<DeathHitGroundManager>(); 
	}

	public static MsgDisplayBonus GetMsgDisplayBonus(){
		if(Singleton<GameManager>.Instance.msgDisplayBonus != null) return Singleton<GameManager>.Instance.msgDisplayBonus; 
		return Singleton<GameManager>.Instance.msgDisplayBonus = GameObject.Find("MsgDisplayBonus").GetComponent<MsgDisplayBonus>(); 
	}

	public static MsgDisplay GetMsgDisplay(){
		if(Singleton<GameManager>.Instance.msgDisplay != null) return Singleton<GameManager>.Instance.msgDisplay; 
		return Singleton<GameManager>.Instance.msgDisplay = GameObject.Find("MsgDisplay").GetComponent<MsgDisplay>(); 
	}

	public static ShopHandler GetShopHandler(){
		if(Singleton<GameManager>.Instance.shopHandler != null) return Singleton<GameManager>.Instance.shopHandler; 
		return Singleton<GameManager>.Instance.shopHandler = GameObject.Find("ShopHandler").GetComponent<ShopHandler>(); 
	}

	public static SkillsHandler GetSkillsHandler(){
		if(Singleton<GameManager>.Instance.skillsHandler != null) return Singleton<GameManager>.Instance.skillsHandler; 
		return Singleton<GameManager>.Instance.skillsHandler = GameObject.Find("SkillsHandler").GetComponent<SkillsHandler>(); 
	}

	/// <summary>
	/// GameOver reads equippedVehicleName through this, so a "VehiclesHandler" object must exist
	/// whenever GameOver runs with the cache empty.
	/// </summary>
	public static VehiclesHandler GetVehiclesHandler(){
		if(Singleton<GameManager>.Instance.vehiclesHandler != null) return Singleton<GameManager>.Instance.vehiclesHandler; 
		return Singleton<GameManager>.Instance.vehiclesHandler = GameObject.Find("VehiclesHandler").GetComponent<VehiclesHandler>(); 
	}

	public static PoolingHandler GetPoolingHandler(){
		if(Singleton<GameManager>.Instance.poolingHandler != null) return Singleton<GameManager>.Instance.poolingHandler; 
		return Singleton<GameManager>.Instance.poolingHandler = GameObject.Find("PoolingHandler").GetComponent<PoolingHandler>(); 
	}

	public static PotionsHandler GetPotionsHandler(){
		if(Singleton<GameManager>.Instance.potionsHandler != null) return Singleton<GameManager>.Instance.potionsHandler; 
		return Singleton<GameManager>.Instance.potionsHandler = GameObject.Find("PotionsHandler").GetComponent<PotionsHandler>(); 
	}

	public static Collectibles_Handler GetCollectiblesHandler(){
		if(Singleton<GameManager>.Instance.colHandler != null) return Singleton<GameManager>.Instance.colHandler; 
		return Singleton<GameManager>.Instance.colHandler = GameObject.Find("CollectiblesHandler").GetComponent<Collectibles_Handler>(); 
	}

	public static QuestsHandler GetQuestsHandler(){
		if(Singleton<GameManager>.Instance.questsHandler != null) return Singleton<GameManager>.Instance.questsHandler; 
		return Singleton<GameManager>.Instance.questsHandler = GameObject.Find("QuestsHandler").GetComponent<QuestsHandler>(); 
	}

	public static QuestsSkinnyBobby GetQuestsSkinnyBobby(){
		if(Singleton<GameManager>.Instance.questsSkinnyBobby != null) return Singleton<GameManager>.Instance.questsSkinnyBobby; 
		return Singleton<GameManager>.Instance.questsSkinnyBobby = GameObject.Find("SkinnyBobbyQuest").GetComponent<QuestsSkinnyBobby>(); 
	}

	public static SpawnHandler GetSpawnHandler(){
		if(Singleton<GameManager>.Instance.spawnHandler != null) return Singleton<GameManager>.Instance.spawnHandler; 
		return Singleton<GameManager>.Instance.spawnHandler = GameObject.Find("SpawnHandler").GetComponent<SpawnHandler>(); 
	}

	public static ToolTipHandler GetToolTipHandler(){
		if(Singleton<GameManager>.Instance.ttHandler != null) return Singleton<GameManager>.Instance.ttHandler; 
		return Singleton<GameManager>.Instance.ttHandler = GameObject.Find("ToolTipHandler").GetComponent<ToolTipHandler>(); 
	}

	/// <summary>
	/// Because AssignPauseHandler creates a handler when the scene has none, this does not need a
	/// PauseHandler object to be placed in the scene.
	/// </summary>
	public static PauseHandler GetPauseHandler(){

		if(Singleton<GameManager>.Instance.pauseHandler == null)
			AssignPauseHandler(); 

		return Singleton<GameManager>.Instance.pauseHandler; 

	}

	/// <summary>
	/// Reuses a scene object named "PauseHandler" when one exists, and otherwise builds a new one.
	/// </summary>
	private static void AssignPauseHandler(){
		//use it if its already there
		if(GameObject.Find("PauseHandler") != null){
			Singleton<GameManager>.Instance.pauseHandler = GameObject.Find("PauseHandler").GetComponent<PauseHandler>(); 
		}
		//otherwise its missing and we need to mke it 
		else {
			// The new object is not given to DontDestroyOnLoad here, so it belongs to the current
			// scene; once it is destroyed, the next GetPauseHandler call builds another.
			GameObject pauseHandlerObj = new GameObject("PauseHandler"); 
			Singleton<GameManager>.Instance.pauseHandler = pauseHandlerObj.AddComponent<PauseHandler>(); 
		}
	}

	public static StatSubmissionHandler GetStatSubmissionHandler(){
		if(Singleton<GameManager>.Instance.statSubmissionHandler != null) return Singleton<GameManager>.Instance.statSubmissionHandler; 
		return Singleton<GameManager>.Instance.statSubmissionHandler = GameObject.Find("StatSubmissionHandler").GetComponent<StatSubmissionHandler>(); 
	}

	/// <summary>
	/// Recomputes the flag before returning it, so the answer tracks the scene that is loaded now,
	/// even if OnLevelWasLoaded has not yet run for it.
	/// </summary>
	public static bool IsInGame(){
		SetIsInGame(); 
		return Singleton<GameManager>.Instance.isInGame; 
	}

	/// <summary>
	/// GameOver depends on this getter, so a "SceneSwitcher" object must be findable whenever no
	/// switcher is cached.
	/// </summary>
	public static SceneSwitcher GetSceneSwitcher(){
		if(Singleton<GameManager>.Instance.sceneSwitcher != null) return Singleton<GameManager>.Instance.sceneSwitcher; 
		return Singleton<GameManager>.Instance.sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>(); 
	}




	
}

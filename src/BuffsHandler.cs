/*
 * Applies and removes timed buff effects on the player, the physics world and the scene, and shows
 * each buff as an item in an NGUI grid. GetNewBuffsItem builds the item and calls ApplyBuffAffect
 * before adding the item to buffs, so the Do methods that search buffs find only older copies.
 * RemoveBuffAffect dispatches to Remove methods, most of which restore saved state only once no
 * item of that name is left in buffs. Several effects run self-restarting coroutines (flies,
 * lightning, fog, regen, heart box) that end on a flag, a list check or StopCoroutine by name.
 * pMove is found after Awake, and both dispatchers do nothing until it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;
public class BuffsHandler : MonoBehaviour
{
	/// <summary>
	/// Cached from the player by AssignObjects; it stays null until a player exists, and
	/// ApplyBuffAffect and RemoveBuffAffect skip every effect while it is null.
	/// </summary>
	public PlayerMovement pMove;
	/// <summary>
	/// Active buff items; Do and Remove methods count entries of one name to tell the first copy
	/// from later ones and the last copy from earlier ones.
	/// </summary>
	public List< BuffsItem > buffs = new List< BuffsItem >( );
	
	/// <summary>
	/// Resources path of the item prefab; GetNewBuffsItem returns null when nothing loads from it.
	/// </summary>
	public string prefabName = string.Empty;
	public GameObject goGrid;

	/// <summary>
	/// Gates the mini bed regen loop; RemoveMiniBed clears it.
	/// </summary>
	private bool miniBedActive = false;

	/// <summary>
	/// Lerp rates for the lightning flash: each frame closes Time.deltaTime times this fraction of
	/// the gap, e.g. 5 at 60 fps closes about 8% per frame on the way up, and 2.5 closes about 4%
	/// on the way down.
	/// </summary>
	public float lightningUpTime = 5;
	public float lightningDownTime = 2.5f;

	/// <summary>
	/// Allows one lightning strike at a time; set when a strike starts and cleared when
	/// DoLightningStrikeDown finishes.
	/// </summary>
	private bool isDoingLightning = false;
	/// <summary>
	/// Mirrors the directional light intensity after each flash step.
	/// </summary>
	public float curIntensity = 1;
	

	public bool goindDown
	{
		get;
		set;
	}

	/// <summary>
	/// True from the flash peak until the fall back to base intensity ends.
	/// </summary>
	private bool goingDown = false;
	/// <summary>
	/// Gravity saved by the first anti-gravity copy and restored by the last.
	/// </summary>
	private Vector3 curGravity;
	/// <summary>
	/// Drag saved by the first slick potion copy and restored by the last.
	/// </summary>
	private float playerDrag = 1;
	void Awake( ) {
		StartCoroutine(AssignObjects());
	}
	/// <summary>
	/// Polls once per frame until GameManager returns a player, then caches its PlayerMovement.
	/// </summary>
	private IEnumerator AssignObjects()	{

		while(GameManager.GetPlayer() == null)
		{
			yield return null;
		}

		pMove = GameManager.GetPlayer().GetComponent<PlayerMovement>();
	}

	 void AddBuff( BuffsItem bi ) {
		 buffs.Add( bi );
	}

	
	public GameObject GetNewBuffsItem( Utils.BuffNames bName, float timeToDisplay = 0 ) {

		// The prefab is loaded on every call.
		GameObject goPrefab = ( GameObject )Resources.Load( prefabName, typeof( GameObject ) );

		if( goPrefab ) {
			// The item becomes a child of goGrid, and repositionNow makes the UIGrid lay out its
			// children again.
			GameObject go = NGUITools.AddChild( goGrid, goPrefab );
			goGrid.GetComponent<UIGrid>().repositionNow = true;

			BuffsItem bi = go.GetComponent< BuffsItem >( );

			// A timeToDisplay of 0 takes the buff's own time from Utils; any other value gives 5,
			// e.g. passing 12 yields 5.
			bi.timeToDisplay = timeToDisplay == 0 ? Utils.GetBuffTime(bName) : 5;

			bi.description = Utils.GetBuffDescription( bName );
			bi.title = Utils.GetBuffTitle( bName );
			bi.spriteIcon = Utils.GetBuffSpriteName( bName );
			bi.bgColor = Utils.GetBuffSpriteBgColor( bName );
			bi.bName = bName;

			// The effect is applied before AddBuff, so duplicate checks in the Do methods see only
			// copies already running; adding the item first would make every first copy look like
			// a repeat.
			ApplyBuffAffect( bName, bi.timeToDisplay );
			bi.StartBuffCountdown( );
			AddBuff( bi );
			return go;
		}
		 
		// A failed load logs and returns null with no effect applied.
		Debug.Log( "no buff item found" );
		return null;
	}

	/// <summary>
	/// Dispatches by name; nothing happens while pMove is null, and MINIGAMEBIGPOT, SPEEDPOTION,
	/// HAPPYROCK, SKINNYBOBBY and names with no case apply no effect here.
	/// </summary>
	public void ApplyBuffAffect( Utils.BuffNames bName, float timeOfAffect ){

		if(pMove != null)
		{
		switch( bName ) { 
			

			case Utils.BuffNames.YETIPOTIONPICKUP:
				DoYetiPotionPickup();
			break;
			case Utils.BuffNames.HEARTSHAPEDBOX:
				DoHeartShapedBox();
				break;
			case Utils.BuffNames.MINIGAMEBIGPOT:
			break;
			case Utils.BuffNames.ANTIGRAVITY:
				DoAntiGravityPotion(); 
			break;
			case Utils.BuffNames.SPEEDPOTION:
			break;
				
			case Utils.BuffNames.FROSTPOTION:
				DoFrostPotion();
			break;
			case Utils.BuffNames.SLICKPOTION:
				DoSlickPotion();
			break;	

			case Utils.BuffNames.STINKPOTION:
				DoStinkPotion();                
			break;	
			

				case Utils.BuffNames.YETIPOTION:
			 DoYetiSled();
			break;

			case Utils.BuffNames.BALLBOUNCE:
				DoBallBounce();
				break;
			case Utils.BuffNames.POKEDIRTYHOE:
				DoDirtyHoe();
				break;
			case Utils.BuffNames.GOLDENBOWL:
				DoGoldenBowl();
				break;
			case Utils.BuffNames.MINIBED:
				DoMiniBed();
				break;			

			case Utils.BuffNames.OHBUCKET:
				DoOhBucket();
				break;
			case Utils.BuffNames.SNOWMAN:
				DoSnowMan();
				break;
			case Utils.BuffNames.SMOKEYPOT:
				DoSmokeyPot();
				break;
			
			case Utils.BuffNames.SALTYSACK:
				DoSaltySack();
				break;
			case Utils.BuffNames.GREENBOOK:
				DoGreenBook();
				break;			
			case Utils.BuffNames.SMELLYSTOOL:
				DoSmellyStool();
				break;
			case Utils.BuffNames.HAPPYROCK:

				break;
			case Utils.BuffNames.SKINNYBOBBY:

				break;
			case Utils.BuffNames.COYOTECRUSHER:
				 
				DoCoyoteCrusher();
				break;
			}
		}
	}


	 
	
	/// <summary>
	/// Whether the ended item is still in buffs when this runs decides whether the counting Remove
	/// methods restore state now.
	/// </summary>
	public void RemoveBuffAffect( Utils.BuffNames bName ) {

		if(pMove)
		{
			switch( bName ) {		
		
				
			case Utils.BuffNames.YETIPOTIONPICKUP:
				RemoveYetiPotionPickup();				
				break;		
			case Utils.BuffNames.HEARTSHAPEDBOX:
				// The heart box remover is empty; its loop ends when HeartShapedBoxStart finds no
				// heart box item.
				RemoveHeartShapedBox();
				break;
			case Utils.BuffNames.ANTIGRAVITY:
				RemoveAntiGravityPotion();
				break;
		
			case Utils.BuffNames.SPEEDPOTION:
				break;
			case Utils.BuffNames.FROSTPOTION:
				RemoveFrostPotion();
				break;
			case Utils.BuffNames.SLICKPOTION:
				RemoveSlickPotion();			
				break;


				case Utils.BuffNames.STINKPOTION:
				// Both fly buffs share one remover that waits until neither remains.
				RemoveSmellyStoolAndStinkPotion();	

				break;	
				
					case Utils.BuffNames.YETIPOTION:
				RemoveYetiSled();

				break;

			case Utils.BuffNames.BALLBOUNCE:
				RemoveBallBounce();
				break;
			case Utils.BuffNames.POKEDIRTYHOE:
				RemoveDirtyHoe();
				break;
			case Utils.BuffNames.GOLDENBOWL:
				RemoveGoldenBowl();
				break;
			case Utils.BuffNames.MINIBED:
				RemoveMiniBed();
				break;			
			
		
			case Utils.BuffNames.OHBUCKET:
				RemoveOhBucket();
				break;
			case Utils.BuffNames.SNOWMAN:
				RemoveSnowMan();
				break;
			case Utils.BuffNames.SMOKEYPOT:
					RemoveSmokeyPot();
				break;
			case Utils.BuffNames.SALTYSACK:
				RemoveSaltySack();
				break;
			case Utils.BuffNames.GREENBOOK:
				RemoveGreenBook();
				break;
			case Utils.BuffNames.SMELLYSTOOL:
				RemoveSmellyStoolAndStinkPotion();
				break;
			case Utils.BuffNames.HAPPYROCK:

				break;
			case Utils.BuffNames.SKINNYBOBBY:

				break;		
			case Utils.BuffNames.COYOTECRUSHER:

				RemoveCoyoteCrusher();

				break;

			}
		}
	}

	/// <summary>
	/// The pickup and the yeti potion both equip the yeti sled; only the first pickup copy switches
	/// the vehicle and passes the new vehicle name to the player.
	/// </summary>
	public void DoYetiPotionPickup()
	{

		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.YETIPOTIONPICKUP ; } );
		
		if( bis.Count <=0 )
		{
			

			GameManager.GetVehiclesHandler().SetEquippedVehicle( Utils.VehicleNames.YETISLED );
			
			if (GameManager.GetPlayer() != null) {
				GameManager.GetPlayer().GetComponent<PlayerMovement>().RefreshShopChanges(Utils.GetEquippedVehicleName());
			}

		}
	}

	/// <summary>
	/// Returns to the base sled only when neither a yeti potion nor a pickup item remains, checked
	/// in two steps.
	/// </summary>
	public void RemoveYetiPotionPickup(){
		
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.YETIPOTION ; } );
		
		if( bis.Count <=0 )
		{
			
			List< BuffsItem > bis2 = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.YETIPOTIONPICKUP ; } );
			
			if( bis2.Count <=0 )
			{
				GameManager.GetVehiclesHandler().SetEquippedVehicle( Utils.VehicleNames.BASESLED );
				
				if(GameManager.GetPlayer())
				{
			
					GameManager.GetPlayer().GetComponent<PlayerMovement>().RefreshShopChanges(Utils.GetEquippedVehicleName());
				}
			}
		}

	}

	/// <summary>
	/// Only the first yeti potion copy equips the sled.
	/// </summary>
	public void DoYetiSled()
	{
		
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.YETIPOTION ; } );
		
		if( bis.Count <=0 )
		{
				GameManager.GetVehiclesHandler().SetEquippedVehicle( Utils.VehicleNames.YETISLED );
				
				if (GameManager.GetPlayer() != null) {
					GameManager.GetPlayer().GetComponent<PlayerMovement>().RefreshShopChanges(Utils.GetEquippedVehicleName());
				}
			

		}
	}

	public void RemoveYetiSled(){
		// A running pickup copy keeps the yeti sled, as the yeti potion does for the pickup.
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.YETIPOTION || x.bName == Utils.BuffNames.YETIPOTIONPICKUP ; } );
		
		if( bis.Count <=0 )
		{
			GameManager.GetVehiclesHandler().SetEquippedVehicle( Utils.VehicleNames.BASESLED );
			
			if(GameManager.GetPlayer())
			{
			
				GameManager.GetPlayer().GetComponent<PlayerMovement>().RefreshShopChanges(Utils.GetEquippedVehicleName());
			}
		}

	}
	


	/// <summary>
	/// The first copy saves the current rigidbody drag before setting 0.1; later copies leave it,
	/// so the saved value stays the one from before the potion.
	/// </summary>
	public void DoSlickPotion(){
		if (GameManager.GetPlayer() != null) {

			List<BuffsItem> bis = buffs.FindAll(delegate(BuffsItem x) {
				return x.bName == Utils.BuffNames.SLICKPOTION;
			});
			
			if( bis.Count <= 0 ) { 
				
				playerDrag = GameManager.GetPlayer().GetComponent<Rigidbody>().drag;
				GameManager.GetPlayer().GetComponent<Rigidbody>().drag = 0.1f;
				
				
			}
		}
	}

	/// <summary>
	/// Restores the drag saved by the first copy once no slick item is left.
	/// </summary>
	public void RemoveSlickPotion() {

		

		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.SLICKPOTION ; } );
		
		if( bis.Count <=0 )
		{
			GameManager.GetPlayer().GetComponent<Rigidbody>().drag = playerDrag;
		}
	}
	

	/// <summary>
	/// Every copy turns frost on; RemoveFrostPotion turns it off only when no frost item remains.
	/// </summary>
	public void DoFrostPotion() {

		if (GameManager.GetPlayer () != null) {
		 
		GameManager.GetPlayer().GetComponent<PlayerMovement>().DoFrostPotion(true);
		}
	}

	public void RemoveFrostPotion() {

	List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.FROSTPOTION ; } );
	
		if( bis.Count <=0 )
		{
			GameManager.GetPlayer().GetComponent<PlayerMovement>().DoFrostPotion(false);
		}
	}


	/// <summary>
	/// Gravity is saved only on the first copy, so a second copy cannot save the zero vector as the
	/// value to restore.
	/// </summary>
	public void DoAntiGravityPotion() {
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.ANTIGRAVITY ; } );
		
		if( bis.Count <=0 )
		{
			
			
			curGravity = Physics.gravity;
			Physics.gravity = new Vector3(0,0,0);

		}
	}
	
	public void RemoveAntiGravityPotion() {
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.ANTIGRAVITY ; } );
		
		if( bis.Count <=0 )
		{
			Physics.gravity = curGravity;
		}
	}
	/// <summary>
	/// Smelly Potion
	///	Releases swarms of flies around the player.
	/// </summary>

	public void DoStinkPotion(){
		// Spawns a swarm now and starts the repeat loop by name, so
		// RemoveSmellyStoolAndStinkPotion can stop it with StopCoroutine(string).
		GameManager.GetPlayer().GetComponent<PlayerMovement>().isSmellyOrStinky = true;
		
		MakeFlies();
		
		StartCoroutine("MakeSmellyFlies");
	}

	/// <summary>
	/// Same effect as the stink potion; the flag and the fly loop are shared.
	/// </summary>
	public void DoSmellyStool()
	{
		GameManager.GetPlayer().GetComponent<PlayerMovement>().isSmellyOrStinky = true;
		
		MakeFlies();
		
		StartCoroutine("MakeSmellyFlies");
	}

	/// <summary>
	/// Clears the flag and stops the fly loop only when neither a stink potion nor a smelly stool
	/// item remains.
	/// </summary>
	public void RemoveSmellyStoolAndStinkPotion(){
		if (GameManager.GetPlayer () != null) {
		
			List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.STINKPOTION ; } );
		
			if( bis.Count <=0 )
			{

				List< BuffsItem > bis2 = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.SMELLYSTOOL ; } );
				
				if( bis2.Count <=0 )
				{
					GameManager.GetPlayer().GetComponent<PlayerMovement>().isSmellyOrStinky = false;
					
					StopCoroutine("MakeSmellyFlies");
				}
			}
		}
	}

	/// <summary>
	/// Spawns a swarm every 3 seconds by restarting itself by name; with swarms lasting 5 to 10
	/// seconds, several overlap.
	/// </summary>
	IEnumerator MakeSmellyFlies() {

		yield return new WaitForSeconds(3);
		MakeFlies();
		StartCoroutine("MakeSmellyFlies");
	}
	
	public void MakeFlies()
	{
		if (GameManager.GetPlayer ()) {
			
			// fxTime is a random 5 to 10 seconds, passed to SpawnFX with the vehicle parent's
			// position and rotation.
			float fxTime;
			fxTime = UnityEngine.Random.Range(5f,10f);
			
			GameManager.GetFxCaster().SpawnFX(Utils.FxName.InsectSwarmCloudsOnly, true, false, fxTime, GameManager.GetPlayerVehicleParent().transform.position, GameManager.GetPlayerVehicleParent().transform.rotation, GameManager.GetPlayerVehicleParent());						
		}
	}




///Snowman
	///Makes it snow heavily with lightning strikes while active.

	public void DoSnowMan() {

		// Raises the wind volume, turns off terrain shadows on every page and starts the lightning
		// loop; the loop itself restores shadows and lowers the wind once no snowman item remains.
		DoLightningVolumeControl(true);

		foreach( TerrainPages t in GameManager.GetTerrainPager().tPages)
		{
			t.terrain.GetComponentInChildren<Terrain>().castShadows = false;
		}		
		StartCoroutine( DoLightning( ) );
		
		// Heavier snow: larger flakes and twice the emission cap that RemoveSnowMan sets back.
		ParticleEmitter pe = GameObject.Find("Light Snow").GetComponent<ParticleEmitter>();
		pe.minSize = 0.5f;
		pe.maxSize = 1.5f;				
		pe.maxEmission = 10000;	
	} 

	/// <summary>
	/// Runs every 1 to 4 seconds while a snowman item remains.
	/// </summary>
	IEnumerator DoLightning() {

		yield return new WaitForSeconds(UnityEngine.Random.Range(1f,4f));

		// Skips the strike while the previous flash is still fading.
		if(isDoingLightning==false)
		{
			isDoingLightning = true;
 

			GameManager.GetSpawnHandler().StartSpawning( SpawnHandler.SPAWNSTYLE.LINEDUP, 
			new SpawnHandler.SPAWNNAME[]{SpawnHandler.SPAWNNAME.LIGHTNINGBOLT}, 
			1, 0.2f , 75, 
			Vector3.one * 10, 
			Vector3.one * 30, 
			null,
			false );
			
			GameManager.GetAudioSFX().PlayAudioSpecific(true, 12, 0.4f, 1.2f, false, 1f, 1.0f);
			// Peak intensity is random between 0.7 and 4.
			StartCoroutine(DoLightningStrikeUp(UnityEngine.Random.Range(0.7f, 4)));
		}

		// Checked after the wait, so the snowman item added after ApplyBuffAffect is already
		// present at the first check.
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.SNOWMAN ; } );		
		if( bis.Count <=0 )
		{
			foreach( TerrainPages t in GameManager.GetTerrainPager().tPages)
			{
				t.terrain.GetComponentInChildren<Terrain>().castShadows = true;
			}		
			DoLightningVolumeControl(false);
		}
		else
		{
			StartCoroutine( DoLightning( ) );
		}


	}

	/// <summary>
	/// Both fades are stopped first so an up and a down fade never fight over the wind volume; they
	/// are started by name, as StopCoroutine stops only those.
	/// </summary>
	public void DoLightningVolumeControl(bool state, float timeUp = 1, float timeDown = 0.3f)
	{
		if(state == true )
		{
			StopCoroutine("LightningVolumeControlDown");
			StopCoroutine("LightningVolumeControlUp");
		StartCoroutine("LightningVolumeControlUp", timeUp);
		}
		else
		{
			StopCoroutine("LightningVolumeControlDown");
			StopCoroutine("LightningVolumeControlUp");
			StartCoroutine("LightningVolumeControlDown", timeDown);
		}
	}

	/// <summary>
	/// The timeUp value from DoLightningVolumeControl arrives here as the target volume; the target
	/// is capped to the SFX volume each frame, and the loop ends within 0.01 below it.
	/// </summary>
	public IEnumerator LightningVolumeControlUp(float targetValue)
	{
		if(GameManager.GetAudioAmbientWind() != null)
		{
			while(GameManager.GetAudioAmbientWind().volume < targetValue - 0.01f)
			{
				
				
				if(targetValue > GameManager.GetVolumeSfx()){targetValue=GameManager.GetVolumeSfx();}
				
				
				// Each frame closes Time.deltaTime times 0.2 of the remaining gap, about 0.3% at
				// 60 fps, so the fade takes many seconds.
				GameManager.GetAudioAmbientWind().volume = Mathf.Lerp(GameManager.GetAudioAmbientWind().volume, targetValue, Time.deltaTime * 0.2f);
				
				
				yield return null;
			}
		}
		
		
	}
	
	/// <summary>
	/// Fades toward timeDown, 0.3 by default, capped to the SFX volume, and ends within 0.01 above
	/// it.
	/// </summary>
	public IEnumerator LightningVolumeControlDown(float targetValue)
	{
		while(GameManager.GetAudioAmbientWind().volume > targetValue + 0.01f)
		{
			if(targetValue > GameManager.GetVolumeSfx()){targetValue=GameManager.GetVolumeSfx();}
			
			
			GameManager.GetAudioAmbientWind().volume = Mathf.Lerp(GameManager.GetAudioAmbientWind().volume, targetValue, Time.deltaTime * 0.2f);
			
			
			yield return null;
		}
		
		
	}

	/// <summary>
	/// Rises toward the random peak, then sets goingDown and hands off to DoLightningStrikeDown,
	/// which brings the light back to GameManager's base intensity.
	/// </summary>
	IEnumerator DoLightningStrikeUp(float intensity) {
		
		while(GameManager.GetDirectionalLight().intensity < intensity - 0.01f && goingDown == false )		{
			
			GameManager.GetDirectionalLight().intensity = Mathf.Lerp(GameManager.GetDirectionalLight().intensity, intensity, Time.deltaTime * lightningUpTime);
			
			curIntensity = GameManager.GetDirectionalLight().intensity;
			yield return null;
		}

		goingDown = true;
		StartCoroutine(DoLightningStrikeDown());
	}

	IEnumerator DoLightningStrikeDown() {

		// Ends within 0.01 of the base intensity, then clears isDoingLightning so the next strike
		// can start.
		while(GameManager.GetDirectionalLight().intensity > GameManager.GetDirectionalLightIntensity() + 0.01f)		{
			
			GameManager.GetDirectionalLight().intensity = Mathf.Lerp(GameManager.GetDirectionalLight().intensity, GameManager.GetDirectionalLightIntensity(), Time.deltaTime * lightningDownTime);
			
			curIntensity = GameManager.GetDirectionalLight().intensity;
			yield return null;
		}

		goingDown = false;
		isDoingLightning = false;
	}

	/// <summary>
	/// Only snow size and emission are reset here; shadows and wind are restored by DoLightning on
	/// its next wake.
	/// </summary>
	public void RemoveSnowMan() {

		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.SNOWMAN ; } );
		
		if( bis.Count <=0 )
		{
			ParticleEmitter pe = GameObject.Find("Light Snow").GetComponent<ParticleEmitter>();
			pe.minSize = 0.1f;
			pe.maxSize = 0.5f;				
			pe.maxEmission = 5000;	
			 
			
		}

	}




///Smokey Potion
	///Brings the fog in close, then clears it again when the potion ends.

	public void DoSmokeyPot() {

		// Only the first copy starts the fog tween.
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.SMOKEYPOT ; } );
		
		if( bis.Count <=0 )
		{
			StartCoroutine(TweenDoSmokeyPot());
		}
	}

	/// <summary>
	/// Every 0.1 s the fog end moves in by 2 while it is at least 50; e.g. from 100 it takes 26
	/// steps, about 2.6 s, and stops at 48.
	/// </summary>
	IEnumerator TweenDoSmokeyPot() {
		yield return new WaitForSeconds(0.1f);
		if(RenderSettings.fogEndDistance >= 50)
		{
			RenderSettings.fogEndDistance -= 2;
			StartCoroutine(TweenDoSmokeyPot());
		}
	}

	IEnumerator TweenRemoveSmokeyPot() {
		yield return new WaitForSeconds(0.1f);
		// Moves out by 2 every 0.1 s while at or below Utils.GetFogDistance(), so it stops just
		// past that value, by at most 2.
		if(RenderSettings.fogEndDistance <= Utils.GetFogDistance())
		{
			
			RenderSettings.fogEndDistance += 2;
			StartCoroutine(TweenRemoveSmokeyPot());
		}


	}

	public void RemoveSmokeyPot() {

		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.SMOKEYPOT ; } );
		
		if( bis.Count <=0 )
		{
			
			StartCoroutine(TweenRemoveSmokeyPot());
		}
	}

///Oh Bucket
	///Adds armor while active.
	
	public void DoOhBucket() {
		
		
	// Every copy shows the bucket object and adds 100 armor.
	pMove.ohBucketResult.SetActive(true);
	GameManager.GetOrkHPBarHandler().AddToCurrentArmor(100);
		


	}
	
	public void RemoveOhBucket() {
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.OHBUCKET ; } );
		
		if( bis.Count <=0 )
		{
			pMove.ohBucketResult.SetActive(false);
		}
		// Armor is taken back on every removal, outside the count check, while the bucket object
		// stays shown until the last copy ends.
		GameManager.GetOrkHPBarHandler().AddToCurrentArmor(-100);
		
	}


///Rest Up
	///This bed regenerates health every few seconds while active.

	
	public void DoMiniBed() {
		
		
		// Every call heals 0.25 at once and starts its own regen loop.
		miniBedActive = true;
		
		GameManager.GetOrkHPBarHandler().ConsumeHealthBall(0.25f);
			
			GameManager.GetMsgDisplayBonus().DisplayMessage( "Restful Health Regen" , Utils.MESSAGESTYLEBONUS.MINIBED, Utils.GetTrinketImageName(Utils.COLLECTIBLEITEMNAMES.MINIBED ) );
			
			StartCoroutine(DoMiniBedRegen());
			
		
	}
	
	/// <summary>
	/// Wakes every 5 seconds; after RemoveMiniBed clears the flag, the loop ends on its next wake,
	/// up to 5 seconds later.
	/// </summary>
	IEnumerator DoMiniBedRegen() {
		
		yield return new WaitForSeconds(5);
		
		// The regen heals only while the bed is still active, and its message shows only when
		// ConsumeHealthBall reports success.
		if(miniBedActive && GameManager.GetOrkHPBarHandler().ConsumeHealthBall(0.25f))
		{
			
			GameManager.GetMsgDisplayBonus().DisplayMessage( "Resting Health Regen" , Utils.MESSAGESTYLEBONUS.MINIBED, Utils.GetTrinketImageName(Utils.COLLECTIBLEITEMNAMES.MINIBED ) );
		}
		
		if(miniBedActive)
		{			
			
			StartCoroutine(DoMiniBedRegen());
			
			
		}

	}
	
	public void RemoveMiniBed() {
		
		

		miniBedActive = false;

		
	}


	public void DoSaltySack() {
		
		// Every copy sets the flag; RemoveSaltySack clears it only when no salty sack item
		// remains.
		pMove.isUnstableSled = true;
		
		
	}
	
	public void RemoveSaltySack() {
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.SALTYSACK ; } );
		
		if( bis.Count <=0 )
		{
			pMove.isUnstableSled = false;

		}
		
	}
	
	///Be Invulnerable
	///This book makes you invulnerable.
	
	
	
	public void DoGreenBook() {
		
		
		
		// Every copy sets the flag; RemoveGreenBook clears it only when no green book item
		// remains.
		pMove.isInvulnerable = true;
		
		
	}
	
	public void RemoveGreenBook() {
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.GREENBOOK ; } );
		
		if( bis.Count <=0 )
		{
			pMove.isInvulnerable = false;

		}
	}
	




///Golden Bowl
	///The golden bowl will make coins worth 4x as much!
	
	
	
	public void DoGoldenBowl() {
		
		// Multiplies per copy, e.g. 1 becomes 4, then 16 with a second copy; each removal divides
		// by 4, taking 16 back to 4 and then 1.
		pMove.coinPickupMultiplier = pMove.coinPickupMultiplier * 4;
		
	}
	
	public void RemoveGoldenBowl() {
		
		pMove.coinPickupMultiplier = pMove.coinPickupMultiplier / 4;
		
		
	}



///Bounce ball
	///Stiffens the suspension on every wheel so the vehicle bounces higher.
	
	
	
	public void DoBallBounce() {
		//add wheel suspension
         
        JointSpring springTwo = new JointSpring ();
         
        // Built from the rear right wheel's current spring with 2500 more spring and 100 more
        // damper; the target position becomes 0.3 because a new JointSpring starts at zero, and
        // the same spring goes to all five wheels.
        springTwo.spring = pMove.rearRightWheel.suspensionSpring.spring + 2500;
        springTwo.damper = pMove.rearRightWheel.suspensionSpring.damper + 100;
        springTwo.targetPosition += 0.3f;
	
		pMove.rearRightWheel.suspensionSpring = springTwo;
		pMove.rearRearWheel.suspensionSpring = springTwo;
		pMove.rearLeftWheel.suspensionSpring = springTwo;
		pMove.frontLeftWheel.suspensionSpring = springTwo;
		pMove.frontRightWheel.suspensionSpring = springTwo;

	}
	
	public void RemoveBallBounce() {
		//remove effects
		
		JointSpring springTwo = new JointSpring ();
		
		// Takes 2500 and 100 back off the current rear right spring and copies the result to all
		// five wheels; the new spring's target position is zero.
		springTwo.spring = pMove.rearRightWheel.suspensionSpring.spring - 2500;
		springTwo.damper = pMove.rearRightWheel.suspensionSpring.damper - 100;
		

		
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.BALLBOUNCE ; } );
		if( bis.Count <=0 )
		{
			springTwo.targetPosition = 0;
			
		}
		
		pMove.rearRightWheel.suspensionSpring = springTwo;
		pMove.rearRearWheel.suspensionSpring = springTwo;
		pMove.rearLeftWheel.suspensionSpring = springTwo;
		pMove.frontLeftWheel.suspensionSpring = springTwo;
		pMove.frontRightWheel.suspensionSpring = springTwo;



	}
	

	public void DoDirtyHoe() {
		
		
		// Every copy shows the object; RemoveDirtyHoe hides it only when no dirty hoe item
		// remains.
		pMove.dirtyHoeResult.SetActive(true);
		
		
	}
	
	public void RemoveDirtyHoe() {
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.POKEDIRTYHOE ; } );
		
		if( bis.Count <=0 )
		{
			pMove.dirtyHoeResult.SetActive(false);
		}
		
	}



///Coyote Crusher
	///Temporarily increases gravity on the vehicle.

	
	
	public void DoCoyoteCrusher() {
		// add gravity
		Physics.gravity = Physics.gravity + new Vector3(0,-25.0f,0);
		// The 25 units of downward gravity are added on each copy and taken back on each removal,
		// so overlapping copies stack, e.g. two add 50; the player is then refreshed with the
		// equipped vehicle name.
		pMove.RefreshShopChanges(Utils.GetEquippedVehicleName());

	}
	
	public void RemoveCoyoteCrusher() {
		// normal grav
		Physics.gravity = Physics.gravity + new Vector3(0,25.0f,0);
		pMove.RefreshShopChanges(Utils.GetEquippedVehicleName());
		
	}




///Heart Shaped Box
	///Restores full health every 30 seconds while active.
	
    	
	public void DoHeartShapedBox() {
		
		// Heals fully now and starts a 30 second loop.
		GameManager.GetOrkHPBarHandler().RestoreFullHealth();
		
		GameManager.GetMsgDisplayBonus().DisplayMessage( "Heart Shaped Box\r\n30 Second Health Regen!" , Utils.MESSAGESTYLEBONUS.HEARTSHAPEDBOX, Utils.GetTrinketImageName(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX ) );

		StartCoroutine(HeartShapedBoxStart());
		
	}
	
	public void RemoveHeartShapedBox() {
		
		
	}


	
	/// <summary>
	/// Repeats while any heart box item remains; by the first check the item is in buffs, since
	/// GetNewBuffsItem adds it right after applying the effect.
	/// </summary>
	IEnumerator HeartShapedBoxStart() {
		yield return new WaitForSeconds(30);
		List< BuffsItem > bis = buffs.FindAll( delegate( BuffsItem x ) { return x.bName == Utils.BuffNames.HEARTSHAPEDBOX ; } );
		if( bis.Count >0 ) { 
			GameManager.GetOrkHPBarHandler().RestoreFullHealth();	
			
			
			
			GameManager.GetMsgDisplayBonus().DisplayMessage( "Heart Shaped Box\r\n30 Second Health Regen!" , Utils.MESSAGESTYLEBONUS.HEARTSHAPEDBOX, Utils.GetTrinketImageName(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX ) );
			StartCoroutine(HeartShapedBoxStart());
		}
	}

}

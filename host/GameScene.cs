/*
 * Builds the game scene in a fixed order. SystemStuff comes first, since Handler and the UI
 * builders parent their objects to it, then the named handlers, the audio, the camera rig, the
 * player, the world, the course and finally the UI. Later steps rely on earlier ones: BuildPlayer
 * hands the player to the rig from BuildCamera, and AchievementsUi finds Audio_FX by name and
 * attaches its zone timer to Player. Player and SystemStuff are public so the other builders can
 * reach them; masterCamera is read only by BuildPlayer.
 */
using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The game scene: the handlers the game finds by name, the camera rig, the player with its
	// sleds, wheels and ragdoll, the terrain, the audio and effect objects, and the UI (GameUi).
	// Objects are made in the order their scripts must update: the camera rig before the player,
	// so a camera key press changes the mode before the player shows its message.
	public static class GameScene {
		public static GameObject Player, SystemStuff;
		static MasterCamera masterCamera;

		public static void Build() {
			SystemStuff = B.Obj("SystemStuff");
			B.Obj("SceneSwitcher").AddComponent<SceneSwitcher>();
			// isDemo follows the lite option, so Game.Start must have set Game.Options before this
			// runs.
			B.Obj("PersistentData").AddComponent<PersistentData>().isDemo = Game.Options.Lite;
			BuildHandlers();
			BuildAudio();
			BuildCamera();
			BuildPlayer();
			WorldScene.Build();
			PoolsScene.BuildCourse();
			GameUi.Build();
		}

		/// <summary>
		/// Makes a child of SystemStuff with the given name and adds T to it, so SystemStuff must
		/// already be set.
		/// </summary>
		public static T Handler<T>(string name) where T : Component {
			return B.Obj(name, SystemStuff).AddComponent<T>();
		}

		static void BuildHandlers() {
			Handler<BattleHandler>("BattleHandler");
			Collectibles_Handler collectibles = Handler<Collectibles_Handler>("CollectiblesHandler");
			// Only the uncommon, rare and legendary trinket lists are set; the common list is not
			// assigned here.
			collectibles.uncommonTrinkets = new[] { Utils.COLLECTIBLEITEMNAMES.GOLDENBOWL, Utils.COLLECTIBLEITEMNAMES.MINIBED, Utils.COLLECTIBLEITEMNAMES.OHBUCKET, Utils.COLLECTIBLEITEMNAMES.SNOWMAN, Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE };
			collectibles.rareTrinkets = new[] { Utils.COLLECTIBLEITEMNAMES.COYOTECRUSHER, Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX, Utils.COLLECTIBLEITEMNAMES.THEGREENBOOK };
			collectibles.legendaryTrinkets = new[] { Utils.COLLECTIBLEITEMNAMES.SKINNYBOBBY };
			Handler<DeathHitGroundManager>("DeathHitGroundManager");
			Handler<DemoHandler>("DemoHandler");
			Handler<MiniGameHandler>("MiniGameHandler");
			Handler<OrkHPBarHandler>("OrkHPBarHandler");
			Handler<OrkRocketFuelBarHandler>("OrkRocketFuelBarHandler");
			Handler<PauseHandler>("PauseHandler");
			Handler<PotionsHandler>("PotionsHandler").potions = Potions();
			Handler<ShopHandler>("ShopHandler");
			Handler<SpawnHandler>("SpawnHandler");
			Handler<SpinMiniGameHandler>("SpinMiniGameHandler");
			Handler<StatSubmissionHandler>("StatSubmissionHandler");
			Handler<SystemControlHandler>("SystemControlHandler");
			Handler<Skidmarks>("SkidMarks");
			PoolsScene.BuildEffects();

			GameObject skills = B.Obj("SkillsHandler", SystemStuff);
			skills.AddComponent<SkillsHandler>();
			foreach (Utils.SkillsNames name in Enum.GetValues(typeof(Utils.SkillsNames))) {
				SkillsItem item = B.Obj("Skill" + name, skills).AddComponent<SkillsItem>();
				item.sName = name;
				// HEALTH, BASEHEALTH and BOOST are marked unlimited. BASEHEALTH starts at 50 and
				// every other skill at 0.
				item.unlimited = name == Utils.SkillsNames.HEALTH || name == Utils.SkillsNames.BASEHEALTH || name == Utils.SkillsNames.BOOST;
				item.currentValue = name == Utils.SkillsNames.BASEHEALTH ? 50 : 0;
			}

			// Coin cost rises from 0 to 50000 while damage resistance falls from 1 to 0.5. The
			// yeti sled costs no coins, has resistance 0.2, and shares the largest rocket power
			// and fuel tank.
			Handler<VehiclesHandler>("VehiclesHandler").vehicles = new VehicleItem[] {
				Sled(Utils.VehicleNames.BASESLED, 0, 1f, 1f, 0, 0),
				Sled(Utils.VehicleNames.BASESLEDMARKII, 2000, 0.9f, 1.1f, 0, 0),
				Sled(Utils.VehicleNames.HAMMERHEADSLED, 5000, 0.8f, 1.2f, 0, 0),
				Sled(Utils.VehicleNames.HAMMERSLEDMARKII, 10000, 0.7f, 1.3f, 0, 0),
				Sled(Utils.VehicleNames.SKELETONSLED, 20000, 0.6f, 1.4f, 0, 0, true),
				Sled(Utils.VehicleNames.ROCKETSLED, 35000, 0.6f, 1.4f, 30000, 5),
				Sled(Utils.VehicleNames.ROCKETSLEDMARKII, 50000, 0.5f, 1.5f, 40000, 8),
				Sled(Utils.VehicleNames.YETISLED, 0, 0.2f, 1.5f, 50000, 10, true),
			};
		}

		/// <summary>
		/// Fills the fields every sled shares. Terrain drag is always 0.1, and rockets are usable
		/// exactly when rocketPower is above 0: the two rocket sleds and the yeti sled. The trinket
		/// costs from SledTrinkets are copied into a new list.
		/// </summary>
		static VehicleItem Sled(Utils.VehicleNames name, int cost, float damageResistance, float steering, float rocketPower, float fuelTank, bool regenerates = false) {
			return new VehicleItem {
				vName = name, coinCost = cost, terrainDrag = 0.1f, damageResistance = damageResistance, steeringSensitivity = steering,
				rocketPower = rocketPower, canUseRockets = rocketPower > 0, fuelTankSize = fuelTank, canRegenerateHealth = regenerates,
				trinketCost = new System.Collections.Generic.List<VehicleTrinketCost>(SledTrinkets(name))
			};
		}

		// The trinkets a sled costs besides its coins; the base sleds and the yeti sled cost none.
		static VehicleTrinketCost[] SledTrinkets(Utils.VehicleNames name) {
			// The default branch returns an empty array, never null, so Sled's list constructor
			// always has something to copy.
			switch (name) {
			case Utils.VehicleNames.HAMMERHEADSLED: return new[] { Trinket(Utils.COLLECTIBLEITEMNAMES.HAPPYROCK, 2) };
			case Utils.VehicleNames.HAMMERSLEDMARKII: return new[] { Trinket(Utils.COLLECTIBLEITEMNAMES.HAPPYROCK, 3), Trinket(Utils.COLLECTIBLEITEMNAMES.OHBUCKET, 1) };
			case Utils.VehicleNames.SKELETONSLED: return new[] { Trinket(Utils.COLLECTIBLEITEMNAMES.SKINNYBOBBY, 2), Trinket(Utils.COLLECTIBLEITEMNAMES.SMELLYSTOOL, 2) };
			case Utils.VehicleNames.ROCKETSLED: return new[] { Trinket(Utils.COLLECTIBLEITEMNAMES.GOLDENBOWL, 2) };
			case Utils.VehicleNames.ROCKETSLEDMARKII: return new[] { Trinket(Utils.COLLECTIBLEITEMNAMES.GOLDENBOWL, 3), Trinket(Utils.COLLECTIBLEITEMNAMES.COYOTECRUSHER, 1) };
			default: return new VehicleTrinketCost[0];
			}
		}

		static VehicleTrinketCost Trinket(Utils.COLLECTIBLEITEMNAMES name, int count) {
			return new VehicleTrinketCost { trinketName = name, numberOfTrinkets = count };
		}

		// Each potion's coins and trinkets; health and speed cost coins only.
		static PotionItem[] Potions() {
			return new PotionItem[] {
				Potion(Utils.PotionNames.HEALTHPOTION, 250),
				Potion(Utils.PotionNames.SPEEDPOTION, 250),
				Potion(Utils.PotionNames.ANTIGRAVITYPOTION, 750, Utils.COLLECTIBLEITEMNAMES.THEGREENBOOK, 1),
				Potion(Utils.PotionNames.FROSTPOTION, 1000, Utils.COLLECTIBLEITEMNAMES.SNOWMAN, 1),
				Potion(Utils.PotionNames.SLICKPOTION, 750, Utils.COLLECTIBLEITEMNAMES.SALTYSACK, 1),
				Potion(Utils.PotionNames.STINKPOTION, 500, Utils.COLLECTIBLEITEMNAMES.SMELLYSTOOL, 1),
				Potion(Utils.PotionNames.YETIPOTION, 5000, Utils.COLLECTIBLEITEMNAMES.SKINNYBOBBY, 2),
				Potion(Utils.PotionNames.RAINBALLPOTION, 1000, Utils.COLLECTIBLEITEMNAMES.BEACHBALL, 2),
			};
		}

		// The chance a chest draws a potion is weighed by its price: health and speed are common.
		static PotionItem Potion(Utils.PotionNames name, int cost, Utils.COLLECTIBLEITEMNAMES trinket = 0, int trinkets = 0) {
			// chance is 2500 divided by the coin cost: 250 gives 10, 1000 gives 2.5 and 5000 gives
			// 0.5. So a potion ten times dearer is ten times rarer.
			PotionItem potion = new PotionItem { pName = name, coinCost = cost, pRarity = new PotionRarity { chance = 2500f / cost } };
			// The trinket argument defaults to the enum's zero value and is used only when
			// trinkets is above 0, which is why health and speed get no trinket cost.
			if (trinkets > 0) potion.trinketCost.Add(new PotionTrinketCost { trinketName = trinket, numberOfTrinkets = trinkets });
			return potion;
		}

		// Each sound source with blank clips; a RandomAudioGenerator gets a list of them.
		static void BuildAudio() {
			GameObject audio = B.Obj("Audio");
			// Each of these gets a source from B.Audio with 2f; only the wind below is set to
			// loop.
			foreach (string name in new[] { "Audio_Player_SledRide", "Audio_Player_Jump", "Audio_Player_Landing", "Audio_Player_Falling", "Audio_Player_Rockets", "Audio_RagDollSlide", "Audio_PlayerDeathMusic", "Audio_Achievement_Music", "Audio_Pause", "Audio_UnPause" }) {
				B.Audio(B.Obj(name, audio), 2f);
			}
			GameObject wind = B.Obj("Audio_AmbientWind", audio);
			// The wind gets a longer 30f source that loops, and both ambient scripts are added to
			// that same object.
			B.Audio(wind, 30f).loop = true;
			wind.AddComponent<AudioWindAmbience>();
			wind.AddComponent<Audio_AmbientMusic>();
			foreach (string name in new[] { "Audio_Trinket_Voices", "Audio_HighSpeed_Voices", "Audio_Flying_Voices", "Audio_Achievement_Voices", "Audio_Hurt_Voices", "Audio_PitchUp", "Audio_Coin_Sounds", "Audio_Coin_Voices", "Audio_FX", "Audio_MusicSelector" }) {
				// Each of these ten gets 24 clips of length 1f from B.Clips, named after its
				// object. Audio_FX among them is the one AchievementsUi finds by name.
				Voices(B.Obj(name, audio), 24, 1f);
			}
			GameObject music = B.Obj("Audio_MusicHandler", audio);
			// One clip per AudioSelector.SONGNAME value, each of length 60f, so adding a song name
			// adds a clip.
			Voices(music, Enum.GetValues(typeof(AudioSelector.SONGNAME)).Length, 60f);
			music.AddComponent<AudioSourceDebug>();
		}

		static RandomAudioGenerator Voices(GameObject go, int clips, float length) {
			// The AudioSource goes on first, so the object already has one when the
			// RandomAudioGenerator is added.
			go.AddComponent<AudioSource>();
			RandomAudioGenerator voices = go.AddComponent<RandomAudioGenerator>();
			voices.clips = B.Clips(go.name, clips, length);
			return voices;
		}

		static void BuildCamera() {
			GameObject rig = B.Obj("MasterCamera");
			// The rig is kept in masterCamera so BuildPlayer can hand it the player. BuildPlayer
			// must run after this, or setting masterCamera.player would throw a
			// NullReferenceException.
			masterCamera = rig.AddComponent<MasterCamera>();
			rig.AddComponent<MCScroll>();
			masterCamera.rotationObject = B.Obj("MC.RotationPoint", rig);
			GameObject cam = B.Obj("Main Camera", masterCamera.rotationObject);
			// The MainCamera tag is what Unity's Camera.main looks for.
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			B.Obj("CameraFade").AddComponent<DoCamFade>();
			B.Obj("DirectionalLight").AddComponent<Light>();
		}

		static void BuildPlayer() {
			Player = B.Obj("Player_Prefab");
			Player.tag = "Player";
			// z 100 lies before the zone's start at z 280, so the player does not begin inside the
			// InTheZone box.
			Player.transform.position = new Vector3(1000, 952, 100);
			Rigidbody body = Player.AddComponent<Rigidbody>();
			body.mass = 1000;
			PlayerMovement move = Player.AddComponent<PlayerMovement>();
			Player.AddComponent<HoverStabilizer>();
			move.player = Player;
			move.isJumping = false;
			move.terrainLayer = 1;
			move.gearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
			move.turnSensitivity = 45f;
			masterCamera.player = Player;

			GameObject axle = B.Obj("Axle", Player);
			axle.transform.localPosition = new Vector3(0, -0.3f, 0);
			axle.AddComponent<BoxCollider>().size = new Vector3(1, 0.4f, 2);
			move.axle = axle;
			// Four wheels sit at the corners, x ±0.5 and z ±1, and a fifth sits on the centre line
			// at z -1.5.
			move.frontLeftWheel = Wheel("WheelFrontLeft", -0.5f, 1f);
			move.frontRightWheel = Wheel("WheelFrontRight", 0.5f, 1f);
			move.rearLeftWheel = Wheel("WheelRearLeft", -0.5f, -1f);
			move.rearRightWheel = Wheel("WheelRearRight", 0.5f, -1f);
			move.rearRearWheel = Wheel("WheelRearRear", 0, -1.5f);

			GameObject magnet = B.Obj("Magnet", Player);
			magnet.tag = "Magnet";
			// The magnet is a trigger sphere of radius 5 tagged "Magnet", so it reports objects
			// within 5 units without colliding with them.
			SphereCollider magnetTrigger = magnet.AddComponent<SphereCollider>();
			magnetTrigger.isTrigger = true;
			magnetTrigger.radius = 5;
			// The player's own trigger, tagged "Player" with it, for the zones that look for that tag.
			BoxCollider zone = Player.AddComponent<BoxCollider>();
			zone.isTrigger = true;
			zone.size = new Vector3(1, 1, 2);
			Player.AddComponent<SpawnItemsByPlayer>();

			move.sled = B.Obj("VehiclesParent", Player);
			move.skiDudeParent = B.Obj("SkiDudeParent", Player);
			// The rider's object takes its name from move.sledderName, as that field stands when
			// this runs.
			move.sledder = B.Obj(move.sledderName, move.skiDudeParent);
			move.sledderAlive = B.Obj("SkiBoyAlive", move.sledder);
			Animation animation = move.sledderAlive.AddComponent<Animation>();
			foreach (string clip in new[] { "RightTurnFast", "PullForward", "HandStandFast", "SledStandNormal", "LeftTurnFast", "LeftTurnNormal", "RightTurnNormal", "SledStandCross", "SledBackflip", "SpeedUp", "HoldSledIdle" }) {
				// Each clip is made from its name and 1f and added under that same name, so
				// Animation can play it by that string.
				animation.AddClip(new AnimationClip(clip, 1f), clip);
			}
			// The ragdoll starts inactive and sits under the rider next to SkiBoyAlive.
			move.sledderRagdoll = B.Obj("ArmatureRagdoll", move.sledder, false);
			// The rider's body sits on the sled, above the rider's feet.
			move.sledderRagdoll.transform.localPosition = new Vector3(0, 1.2f, 0);
			// The ragdoll body has mass 10, against the player's 1000.
			move.sledderRagdoll.AddComponent<Rigidbody>().mass = 10;
			move.sledderRagdoll.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1.8f);
			move.sledderRagdoll.AddComponent<SkidmarksSled>();
			move.sledderRagdoll.AddComponent<DisableRagdollAfterTime>();
			move.sledderRootBone = B.Obj("RootBone", move.sledderRagdoll);
			B.Obj("Spine", move.sledderRootBone).AddComponent<Joint>();
			move.frostPotionGO = B.Obj("FrostPotionFX", Player, false);
			move.dirtyHoeResult = B.Obj("DirtyHoeResult", Player, false);
			move.ohBucketResult = B.Obj("OhBucketResult", Player, false);
			// Both rocket effects start inactive, like the potion and trinket result objects
			// above.
			move.rocketBoosterFX = new GameObject[] { B.Obj("RocketFX_Left", Player, false), B.Obj("RocketFX_Right", Player, false) };

			// For every vehicle name this makes an inactive model and an active PlayerVehicle that
			// manages it, both under VehiclesParent. playerVehicles ends up in VehicleNames order.
			foreach (Utils.VehicleNames name in Enum.GetValues(typeof(Utils.VehicleNames))) {
				GameObject model = B.Obj("Sled_" + name, move.sled, false);
				PlayerVehicle vehicle = B.Obj("Vehicle_" + name, move.sled).AddComponent<PlayerVehicle>();
				vehicle.vehicleName = name;
				vehicle.vehicleToManage = model;
				vehicle.player = Player;
				vehicle.sledder = move.sledder;
				move.playerVehicles.Add(vehicle);
			}
		}

		/// <summary>
		/// Places a wheel under Player at (x, -0.5, z) with radius 0.5, so the bottom of the wheel
		/// is 1 below the player's origin.
		/// </summary>
		static WheelCollider Wheel(string name, float x, float z) {
			GameObject go = B.Obj(name, Player);
			go.transform.localPosition = new Vector3(x, -0.5f, z);
			WheelCollider wheel = go.AddComponent<WheelCollider>();
			wheel.radius = 0.5f;
			return wheel;
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The world of the game scene: terrain, course, scenery and the objects that follow the rider.
	public static class WorldScene {
		// The terrain tiles of both pagers: the first at the origin, the others parked far off
		// until the pager moves them ahead; the minimap; the effect and scenery objects; and the
		// course: a canyon between two ridges with two boulders in its way, its music, its yeti,
		// its orc and the level helpers.
		public static void Build() {
			TerrainPager(B.Obj("TerrainPagerHD"), "TerrainHD", 6);
			TerrainPager(B.Obj("TerrainPagerMobile"), "TerrainMobile", 6);
			B.Obj("NJGMap").AddComponent<NJGMap>();
			GameObject pinch = PinchTutorial();
			PlatformSpecificDisabler disabler = B.Obj("PlatformSpecificDisabler").AddComponent<PlatformSpecificDisabler>();
			disabler.goToDisableOnDesktop = new[] { GameObject.Find("TerrainPagerMobile"), pinch };
			disabler.goToDisableOnMobile = new[] { GameObject.Find("TerrainPagerHD") };
			disabler.goToDisableOnWeb = new[] { GameObject.Find("TerrainPagerHD"), pinch };

			GameObject snow = B.Obj("Light Snow");
			ParticleEmitter emitter = snow.AddComponent<ParticleEmitter>();
			snow.AddComponent<SnowFollowPlayer>().pEmit = emitter;
			SnowFollowPlayerTrailer trailer = snow.AddComponent<SnowFollowPlayerTrailer>();
			trailer.pEmit = emitter;
			trailer.goToFollow = GameScene.Player.GetComponent<PlayerMovement>().sledderRagdoll;
			trailer.enabled = false;
			B.Obj("SkidSmoke").AddComponent<ParticleEmitter>();
			B.Obj("Far_Big_Smoke_White").AddComponent<ParticleSystem>();

			GameObject sky = B.Obj("SkySphere");
			sky.AddComponent<DontMoveSkySphere>();
			sky.AddComponent<SlowRotate>();
			GameObject watcher = B.Obj("YetiStatue");
			watcher.transform.position = new Vector3(1040, 950, 200);
			watcher.AddComponent<SmoothLookAtPlayer>();
			GameObject tumbleweed = B.Obj("Tumbleweed");
			tumbleweed.transform.position = new Vector3(980, 950, 150);
			tumbleweed.AddComponent<Rigidbody>();
			tumbleweed.AddComponent<BoxCollider>();
			tumbleweed.AddComponent<AddRandomForce>();
			foreach (float x in new[] { 900f, 1100f }) {
				GameObject ridge = B.Obj("Ridge");
				ridge.transform.position = new Vector3(x, 500, 1050);
				ridge.AddComponent<BoxCollider>().size = new Vector3(6, 1000, 1700);
			}
			foreach (Vector3 place in new[] { new Vector3(20, 0, 1500), new Vector3(80, 0, 1800) }) {
				GameObject boulder = B.Obj("Boulder");
				boulder.transform.position = new Vector3(1000, 1000 - place.z / 2, place.z);
				boulder.AddComponent<BoxCollider>().size = new Vector3(place.x, 20, 10);
			}
			B.Obj("DoLater").AddComponent<DoLater>();
			B.Obj("FpsCounter").AddComponent<ZenraLia.UI.FpsCounter>();
			BuildMusic();
			BuildStartArea();
			BuildYetiAmbush();
			BuildCanyon();
			BuildDeathSpawn();
		}

		// The pinch-zoom tutorial of mobile: its button saves that it was seen and hides it.
		static GameObject PinchTutorial() {
			GameObject tutorial = B.Obj("TutorialPinch");
			tutorial.AddComponent<DisableThisObject>();
			B.Label("lblTutorialPinch", tutorial, "Pinch to zoom the camera");
			B.Button("btnTutorialPinch", tutorial, tutorial, "DisableNow");
			return tutorial;
		}

		// A song from the music handler at the start; the wind plays from the start too.
		static void BuildMusic() {
			PlayRandomMusic music = B.Obj("MusicOnStart").AddComponent<PlayRandomMusic>();
			music.playOnAwake = true;
			music.chanceToPlayMusic = 100;
			GameObject.Find("Audio_AmbientWind").GetComponent<AudioSource>().playOnAwake = true;
		}

		// The start area: its objects are hidden (CanDisable) or destroyed (CanDestroy) once the
		// rider leaves it; rocks dropped on the ground at random.
		static void BuildStartArea() {
			Zone("StartAreaZone", Ground(1000, 140), new Vector3(200, 300, 280)).AddComponent<TerrainPager_ObjectsHandler>();
			GameObject banner = B.Obj("StartBanner");
			banner.tag = "CanDisable";
			banner.transform.position = Ground(960, 120) + Vector3.up * 3;
			GameObject crate = B.Obj("StartCrate");
			crate.tag = "CanDestroy";
			crate.transform.position = Ground(1040, 120);
			foreach (Vector3 at in new[] { new Vector3(940, 1100, 60), new Vector3(1060, 1100, 40), new Vector3(960, 1100, 180) }) {
				GameObject rock = B.Obj("Rock");
				rock.transform.position = at;
				rock.AddComponent<PlaceOnGroundRandom>();
			}
		}

		// A yeti off the racing line, by the right ridge of the canyon: riding along the ridge
		// into its zone wakes it, with its chase music.
		static void BuildYetiAmbush() {
			GameObject ambush = B.Obj("YetiAmbush");
			GameObject yeti = BuildYeti("Yeti");
			yeti.transform.parent = ambush.transform;
			yeti.transform.position = Ground(1090, 905);
			PlayRandomMusic music = B.Obj("YetiChaseMusic", ambush).AddComponent<PlayRandomMusic>();
			music.playOnAwake = true;
			music.loop = true;
			music.chanceToPlayMusic = 50;
			ambush.SetActive(false);
			Zone("YetiZone", Ground(1088.5f, 905), new Vector3(17, 40, 10)).AddComponent<EnableDisableObject>().objectsToMod = new[] {
				new ObjectsToActivate { gameObject = ambush, enableObject = true }
			};
		}

		// A yeti that chases and attacks the rider (BattleAttack) with its run, attack and slide
		// clips; each attack clip calls the orc sound (OrkAudioHandler) by an event, and its steps
		// sound by its speed (FootstepsFromVelocity). The pool's YETIDUDE is built from it too.
		public static GameObject BuildYeti(string name) {
			GameObject yeti = B.Obj(name);
			CharacterController cc = yeti.AddComponent<CharacterController>();
			cc.height = 5;
			cc.center = new Vector3(0, 2.5f, 0);
			B.Audio(yeti, 0.4f);
			Animation animation = yeti.AddComponent<Animation>();
			BattleAttack battle = yeti.AddComponent<BattleAttack>();
			battle.runAnimations = Clips(animation, "YetiRun", 2, 1f);
			battle.attackAnimations = Clips(animation, "YetiAttack", 2, 1.5f);
			battle.slideAnimations = Clips(animation, "YetiSlide", 1, 2f);
			foreach (AnimationClip clip in battle.attackAnimations) clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "PlaySound_Orc" });
			battle.audioYetiClips = B.Clips("YetiGrowl", 3, 2f);
			battle.layerMask = 1;
			battle.yetiLeftHand = B.Obj("YetiLeftHand", yeti);
			battle.yetiLeftHand.transform.localPosition = new Vector3(-1, 3, 0.5f);
			battle.yetiRightHand = B.Obj("YetiRightHand", yeti);
			battle.yetiRightHand.transform.localPosition = new Vector3(1, 3, 0.5f);
			battle.yetiPelvis = B.Obj("YetiPelvis", yeti);
			battle.yetiPelvis.transform.localPosition = new Vector3(0, 2, 0);
			yeti.AddComponent<FootstepsFromVelocity>();
			OrkAudioHandler orc = yeti.AddComponent<OrkAudioHandler>();
			orc.orkAttacks = B.Clips("YetiAttackSound", 3, 1f);
			orc.pitches_low = new[] { 0.8f, 0.9f, 1f };
			orc.pitches_high = new[] { 1.1f, 1.2f, 1.3f };
			orc.volume = new[] { 0.5f, 0.6f, 0.7f };
			return yeti;
		}

		static AnimationClip[] Clips(Animation animation, string name, int count, float length) {
			AnimationClip[] clips = new AnimationClip[count];
			for (int i = 0; i < count; i++) {
				clips[i] = new AnimationClip(name + i, length);
				animation.AddClip(clips[i], clips[i].name);
			}
			return clips;
		}

		// The canyon: a song zone of each kind, a gate that shows a torch, hides a sign and
		// destroys a log as the rider passes, and an orc by the first boulder, woken on the way,
		// that the rider fights (PlayerAttack, F) and that hits back (EnemyAttack).
		static void BuildCanyon() {
			MusicSelector musicZone = Zone("MusicZone", Ground(1000, 300), new Vector3(200, 300, 10)).AddComponent<MusicSelector>();
			musicZone.songName = MusicSelector.SONGNAME.HighAction;
			musicZone.destroyGameObjectOnTrigger = true;
			Zone("AudioZone", Ground(1000, 700), new Vector3(200, 300, 10)).AddComponent<AudioSelector>().songName = AudioSelector.SONGNAME.TheBeastIsComing;

			GameObject torch = B.Obj("GateTorch", null, false);
			torch.transform.position = new Vector3(1060, 900, 410);
			torch.AddComponent<PlaceOnGround>();
			GameObject sign = B.Obj("GateSign");
			sign.transform.position = new Vector3(940, 900, 410);
			sign.AddComponent<PlaceOnGround>();
			GameObject log = B.Obj("GateLog");
			log.transform.position = Ground(1000, 420) + Vector3.up * 5;
			Zone("GateZone", Ground(1000, 400), new Vector3(200, 300, 10)).AddComponent<EnableDisableObject>().objectsToMod = new[] {
				new ObjectsToActivate { gameObject = torch, enableObject = true },
				new ObjectsToActivate { gameObject = sign, disableObject = true },
				new ObjectsToActivate { gameObject = log, destroyObject = true, activateAfterTime = true, timeToWaitBeforeActivating = 2 }
			};

			GameObject camp = B.Obj("OrcCamp");
			GameObject orc = B.Obj("Orc", camp);
			orc.transform.position = Ground(1000.5f, 1505) + Vector3.up;
			EnemyAI ai = orc.AddComponent<EnemyAI>();
			ai.moveSpeed = 1;
			ai.rotationSpeed = 5;
			orc.AddComponent<EnemyAttack>().target = GameScene.Player;
			orc.AddComponent<EnemyHealth>();
			camp.SetActive(false);
			Zone("OrcZone", Ground(1000, 1350), new Vector3(200, 300, 10)).AddComponent<EnableDisableObject>().objectsToMod = new[] {
				new ObjectsToActivate { gameObject = camp, enableObject = true }
			};
			GameScene.Player.AddComponent<PlayerHealth>();
			GameScene.Player.AddComponent<PlayerAttack>().target = orc;
		}

		// When the rider dies, the ragdoll's fall clip calls its EnemyDeathSpawner, which turns on
		// the vultures of "DeathVultures"; those far from the body go (DisableOrDestroyOnDistance).
		static void BuildDeathSpawn() {
			GameObject ragdoll = GameScene.Player.GetComponent<PlayerMovement>().sledderRagdoll;
			Animation animation = ragdoll.AddComponent<Animation>();
			animation.clip = Clips(animation, "RagdollFall", 1, 1f)[0];
			animation.clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "SpawnObject", stringParameter = "DeathVultures" });
			ragdoll.AddComponent<EnemyDeathSpawner>();
			GameObject vultures = B.Obj("DeathVultures");
			List<GameObject> birds = new List<GameObject>();
			foreach (float z in new[] { 100f, 950f, 1450f }) {
				GameObject bird = B.Obj("Vulture", vultures);
				bird.transform.position = Ground(1000, z) + Vector3.up * 30;
				bird.AddComponent<DisableOrDestroyOnDistance>();
				birds.Add(bird);
			}
			vultures.AddComponent<ActivateObjectChildren>().go = birds.ToArray();
		}

		static GameObject Zone(string name, Vector3 center, Vector3 size) {
			GameObject zone = B.Obj(name);
			zone.transform.position = center;
			BoxCollider box = zone.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = size;
			return zone;
		}

		// The ground of the first tile, which falls 1000 over its 2000 to +z.
		static Vector3 Ground(float x, float z) {
			return new Vector3(x, 1000 - z / 2, z);
		}

		static void TerrainPager(GameObject go, string tileName, int tiles) {
			TerrainPager pager = go.AddComponent<TerrainPager>();
			for (int i = 0; i < tiles; i++) {
				GameObject tile = B.Obj(tileName + i, go);
				tile.AddComponent<Terrain>();
				tile.AddComponent<TerrainCollider>().size = new Vector3(pager.terrainWidth, pager.terrainHeight, pager.terrainDepth);
				Vector3 sector = i == 0 ? Vector3.zero : new Vector3(100 + i, -100, 100);
				tile.transform.position = pager.ToActualPositionFromSector(sector);
				pager.tPages.Add(new TerrainPages { terrain = tile, currentPos = sector });
			}
		}
	}
}

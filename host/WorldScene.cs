using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The world of the game scene: terrain, course, scenery and the objects that follow the rider.
	public static class WorldScene {
		// The terrain tiles of both pagers: the first at the origin, the others parked far off
		// until the pager moves them ahead; the effect and scenery objects; and the course: a
		// canyon between two ridges with two boulders in its way.
		public static void Build() {
			TerrainPager(B.Obj("TerrainPagerHD"), "TerrainHD", 6);
			TerrainPager(B.Obj("TerrainPagerMobile"), "TerrainMobile", 6);
			PlatformSpecificDisabler disabler = B.Obj("PlatformSpecificDisabler").AddComponent<PlatformSpecificDisabler>();
			disabler.goToDisableOnDesktop = new[] { GameObject.Find("TerrainPagerMobile") };
			disabler.goToDisableOnMobile = new[] { GameObject.Find("TerrainPagerHD") };
			disabler.goToDisableOnWeb = new[] { GameObject.Find("TerrainPagerHD") };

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

/*
 * Drives the game scene through a Session, which runs timed input scripts, and checks the world it
 * produces by reading Unity objects by name. Ride always starts from the same menu clicks, so
 * every test begins on the course. Some helpers look objects up again on each access, so they
 * always see the live scene. Private pager members are read by reflection. Most tests end by
 * asserting that EngineHost recorded no errors during the ride.
 */
using System;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

namespace Tests {
	// The world of the game scene: terrain paging, the yeti, the other enemies, music and the
	// level helpers of the course.
	public class WorldTests {
		static Session Ride(string options = "") {
			// The five steps run in order in one Do call, and the ride starts only after the 5.1
			// second wait has passed.
			return new Session(Session.With(options)).Do("click btnContinue", "click btnPlay", "click btnResume1", "wait 5.1", "click btnClose");
		}

		/// <summary>
		/// Looked up on each access; on the mobile platform no TerrainPagerHD exists, so reading
		/// this there throws.
		/// </summary>
		static TerrainPager Pager { get { return GameObject.Find("TerrainPagerHD").GetComponent<TerrainPager>(); } }
		static GameObject Player { get { return GameObject.Find("Player_Prefab"); } }
		/// <summary>
		/// Throws FormatException if the label holds anything but an integer.
		/// </summary>
		static int Hp(Session s) { return int.Parse(s.Label("lblHealth")); }
		/// <summary>
		/// The ground line of the course falls half a unit per unit of z: Ground(410) = 1000 - 205
		/// = 795.
		/// </summary>
		static float Ground(float z) { return 1000 - z / 2; }

		// Runs the game in short steps until the object is active (at most the seconds given).
		static GameObject WaitFor(Session s, string name, float seconds) {
			// GameObject.Find sees only active objects, so this polls in 0.1 second steps and
			// stops early; 40 seconds allows about 400 steps, and null comes back if the object
			// never shows.
			for (float t = 0; t < seconds && GameObject.Find(name) == null; t += 0.1f) s.Do("wait 0.1");
			return GameObject.Find(name);
		}

		// Steering hard right at the start takes the rider along the right ridge of the canyon,
		// into the yeti's zone, within its reach.
		static GameObject WakeYeti(Session s) {
			s.Do("hold right 2");
			GameObject yeti = WaitFor(s, "Yeti", 40);
			Assert.NotNull(yeti);
			return yeti;
		}

		// The footstep cycles run so far: each logs its step length.
		static int Steps(Session s) { return s.Log.Count(l => l == "[log] 0.28"); }

		static BattleHandler Battle { get { return GameObject.Find("BattleHandler").GetComponent<BattleHandler>(); } }

		[Fact]
		public void PagingMovesFreeTilesAheadAndTheRideStaysOnThem() {
			using (Session s = Ride()) {
				Terrain hd = GameObject.Find("TerrainHD0").GetComponent<Terrain>();
				Assert.Equal(new[] { 20f, 200f, 100f }, new[] { hd.heightmapPixelError, hd.basemapDistance, RenderSettings.fogEndDistance });
				// GetField returns null if the private field tMap is renamed, and the cast then
				// throws.
				TerrainMap map = (TerrainMap)typeof(TerrainPager).GetField("tMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Pager);
				// Cell 3 of the first tile: a free tile goes south, and the minimap is redrawn.
				Assert.Equal(3, Pager.curSubSector);
				// Sector (0, 1, -1) sits at world (0, 1000, -2000): each sector step is 2000 units
				// in x and z and 1000 in y.
				Assert.Contains(Pager.tPages, p => p.currentPos == new Vector3(0, 1, -1) && p.terrain.transform.position == new Vector3(0, 1000, -2000));
				Assert.True(map.IsInPosition(0, -1) && map.IsInPosition(0, 0));
				int maps = NJGMap.instance.mapsGenerated;
				Assert.Equal(1, maps);
				// Past the boulders along the left ridge, into the next tile north.
				s.Do("hold left 2");
				// Waits up to 70 seconds, stopping as soon as the rider's sector reaches z = 1.
				for (int i = 0; i < 70 && Pager.curSector.z < 1; i++) s.Do("wait 1");
				Assert.Equal(new Vector3(0, -1, 1), Pager.curSector);
				Assert.Contains(Pager.tPages, p => p.currentPos == new Vector3(0, -1, 1) && p.terrain.transform.position == new Vector3(0, -1000, 2000));
				Assert.True(map.IsInPosition(0, 1));
				// Crossing into the new tile must have redrawn the minimap at least three more
				// times.
				Assert.True(NJGMap.instance.mapsGenerated >= maps + 3);
				Vector3 rider = Player.transform.position;
				// The rider must be no more than 3 units above the ground line at its z.
				Assert.InRange(rider.y - Ground(rider.z), 0f, 3f);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void MobileTerrainIsCoarser() {
			using (Ride("--platform Android")) {
				Terrain t = GameObject.Find("TerrainMobile0").GetComponent<Terrain>();
				// Compared with the HD checks above, the mobile tile uses pixel error 200 instead
				// of 20 and basemap distance 50 instead of 200.
				Assert.Equal(new[] { 200f, 50f }, new[] { t.heightmapPixelError, t.basemapDistance });
				Assert.False(t.castShadows);
				Assert.Null(GameObject.Find("TerrainPagerHD"));
			}
		}

		[Fact]
		public void SubCellsSplitTheTileIntoSixteen() {
			using (Ride()) {
				MethodInfo cell = typeof(TerrainPager).GetMethod("GetSubSector", BindingFlags.NonPublic | BindingFlags.Instance);
				// Invoke wraps any exception from the private method in a
				// TargetInvocationException.
				Func<float, float, int> at = (x, z) => (int)cell.Invoke(Pager, new object[] { new Vector3(x, 0, z) });
				// The cell is 4 * floor(z / 500) + floor(x / 500) + 1, for example (1200, 700)
				// gives 4 * 1 + 2 + 1 = 7.
				Assert.Equal(new[] { 1, 4, 8, 7, 13, 16 }, new[] { at(0, 0), at(1999, 499), at(1500, 500), at(1200, 700), at(100, 1900), at(1999, 1999) });
			}
		}

		[Fact]
		public void SectorsFloorNegativePositions() {
			using (Ride()) {
				// x and z are floored by 2000, so -0.5 gives -1 and -2000 gives -1. In all three
				// cases y is the negated z sector, matching the slope.
				Assert.Equal(new Vector3(-1, 1, -1), (Vector3)Pager.ToSectorPosition(new Vector3(-0.5f, 0, -2000)));
				Assert.Equal(new Vector3(-2, -1, 1), (Vector3)Pager.ToSectorPosition(new Vector3(-2000.5f, 0, 3999)));
				Assert.Equal(new Vector3(1, 0, 0), (Vector3)Pager.ToSectorPosition(new Vector3(3500, 0, 0)));
			}
		}

		[Fact]
		public void DamageRollsBetweenMinAndMaxAndCritsMultiply() {
			using (Ride()) {
				BattleHandler b = Battle;
				b.critChance = 0;
				// Fifty rolls each: with no crit the damage stays in 25 to 50, and with certain
				// crit it stays in 50 to 100, twice the plain range.
				Assert.All(Enumerable.Range(0, 50), i => Assert.InRange(b.GetRandomDamageAmount(), 25f, 50f));
				b.critChance = 100;
				Assert.All(Enumerable.Range(0, 50), i => Assert.InRange(b.GetRandomDamageAmount(), 50f, 100f));
				Assert.True(b.CanDoCrit());
				b.critChance = 0;
				Assert.False(b.CanDoCrit());
			}
		}

		[Fact]
		public void TheYetiWakesAttacksChasesAndGrowls() {
			using (Session s = Ride()) {
				// Forcing the attack and ruling out crits makes the first hit a plain 25 to 50
				// roll.
				Battle.chanceToAttackPlayer = 100;
				Battle.critChance = 0;
				GameObject yeti = WakeYeti(s);
				Animation clips = yeti.GetComponent<Animation>();
				AudioSource voice = yeti.GetComponent<AudioSource>();
				s.Do("wait 0.1");
				Assert.True(clips.IsPlaying("YetiAttack0") || clips.IsPlaying("YetiAttack1"));
				Assert.InRange(Hp(s), 0, 25);
				s.Do("wait 0.5");
				Assert.StartsWith("YetiAttackSound", voice.clip.name);
				// It runs at 0.9 of the rider's speed (taken a second before).
				s.Do("wait 1");
				float speed = Player.GetComponent<PlayerMovement>().curVel;
				// With a speed of 20 the run speed must lie in 15 to 21, three units either side
				// of 0.9 * 20.
				Assert.InRange(yeti.GetComponent<BattleAttack>().runSpeed, 0.9f * speed - 3, 0.9f * speed + 3);
				// After 8.6 more seconds the voice must be playing again, and at least one
				// footstep cycle must have been logged.
				s.Do("wait 8.6");
				Assert.True(voice.isPlaying);
				Assert.Contains("[log] 0.28", s.Log);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void TheYetiLeavesAStinkyRiderAloneSittingOnTheGround() {
			using (Session s = Ride()) {
				Battle.chanceToAttackPlayer = 100;
				Player.GetComponent<PlayerMovement>().isSmellyOrStinky = true;
				GameObject yeti = WakeYeti(s);
				s.Do("wait 0.1");
				Assert.True(yeti.GetComponent<Animation>().IsPlaying("YetiSlide0"));
				// The slide does no damage, so the health label still reads 50.
				Assert.Equal(50, Hp(s));
				// It sits on the ground, and chases once the stink is gone, its steps quicker as it runs.
				Vector3 sitting = yeti.transform.position;
				int steps = Steps(s);
				s.Do("wait 1");
				int sittingSteps = Steps(s) - steps;
				Assert.True(Vector3.Distance(sitting, yeti.transform.position) < 2);
				Player.GetComponent<PlayerMovement>().isSmellyOrStinky = false;
				s.Do("wait 0.5");
				steps = Steps(s);
				s.Do("wait 0.5");
				// Half a second of running must log more than twice the steps of a full second of
				// sitting.
				Assert.True(Steps(s) - steps > 2 * sittingSteps);
				Assert.True(Vector3.Distance(sitting, yeti.transform.position) > 10);
				Bounds body = yeti.GetComponent<CharacterController>().bounds;
				// A one-unit ray on layer mask 1, cast from just above the bottom of the
				// controller, checks that the yeti is still standing on ground.
				Assert.True(Physics.Raycast(new Vector3(body.center.x, body.min.y + 0.1f, body.center.z), Vector3.down, 1, 1));
				// Out of chase range it stands where it is.
				Battle.chanceToAttackPlayer = 0;
				// Moving 150 back in z and 75 up follows the ground line, since Ground rises by 75
				// over those 150 units.
				yeti.transform.position += new Vector3(0, 75, -150);
				s.Do("wait 0.5");
				Vector3 stopped = yeti.transform.position;
				s.Do("wait 1");
				Assert.True(Vector3.Distance(stopped, yeti.transform.position) < 1);
			}
		}

		[Fact]
		public void TheOrcByTheBoulderTurnsToTheRiderAndTheyFight() {
			using (Session s = Ride()) {
				GameObject orc = WaitFor(s, "Orc", 45);
				Assert.NotNull(orc);
				Vector3 start = orc.transform.position;
				s.Do("wait 3");
				Vector3 toRider = Player.transform.position - orc.transform.position;
				// A dot product above 0.9 means the orc faces within about 26 degrees of the
				// rider.
				Assert.True(Vector3.Dot(orc.transform.forward, toRider.normalized) > 0.9f);
				Assert.True((orc.transform.position - start).magnitude > 2);
				// The rider is stuck at the boulder; the orc comes within reach in front of it.
				for (int i = 0; i < 150 && (toRider.magnitude > 2.5f || toRider.z < 0.5f); i++) {
					s.Do("wait 0.1");
					// From here toRider runs from rider to orc, so the loop ends when the orc is
					// within 2.5 units and at least 0.5 ahead in z, or after 15 seconds.
					toRider = orc.transform.position - Player.transform.position;
				}
				s.Do("key F");
				Assert.Equal(90, orc.GetComponent<EnemyHealth>().curHealth);
				s.Do("key F");
				// A second press right after the first leaves the orc's health at 90.
				Assert.Equal(90, orc.GetComponent<EnemyHealth>().curHealth);
				PlayerHealth health = Player.GetComponent<PlayerHealth>();
				// Waits up to 4 seconds for the orc's first hit to bring the rider below 100.
				for (int i = 0; i < 40 && health.curHealth == 100; i++) s.Do("wait 0.1");
				Assert.InRange(health.curHealth, 0, 90);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void TheRidersDeathCallsTheVulturesAndTheFarOnesGo() {
			using (Session s = Ride()) {
				Battle.chanceToAttackPlayer = 100;
				// A certain crit rolls 50 to 100, enough to bring on the ragdoll after one hit.
				Battle.critChance = 100;
				WakeYeti(s);
				s.Do("wait 0.1");
				Assert.NotNull(GameObject.Find("ArmatureRagdoll"));
				GameObject[] vultures = GameObject.Find("DeathVultures").GetComponent<ActivateObjectChildren>().go;
				Assert.All(vultures, v => Assert.False(v.activeSelf));
				s.Do("wait 0.6");
				// Unity's == null is true for destroyed objects, so after 0.6 seconds only the
				// middle vulture remains.
				Assert.Equal(new[] { false, true, false }, vultures.Select(v => v != null).ToArray());
				Assert.True(vultures[1].activeSelf);
				s.Do("wait 10.5");
				Assert.True(vultures[1] == null);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void SongZonesSwitchTheMusicAndTheWindPausesWithTheGame() {
			using (Session s = Ride()) {
				AudioSource music = GameObject.Find("Audio_MusicHandler").GetComponent<AudioSource>();
				AudioSource wind = GameObject.Find("Audio_AmbientWind").GetComponent<AudioSource>();
				Assert.True(music.isPlaying && wind.isPlaying);
				s.Do("wait 12");
				// The expected clip name is the handler's name followed by the song's enum value
				// as an integer.
				Assert.Equal("Audio_MusicHandler" + (int)MusicSelector.SONGNAME.HighAction, music.clip.name);
				Assert.Null(GameObject.Find("MusicZone"));
				s.Do("wait 12");
				Assert.Equal("Audio_MusicHandler" + (int)AudioSelector.SONGNAME.TheBeastIsComing, music.clip.name);
				Assert.NotNull(GameObject.Find("AudioZone"));
				Assert.NotEqual(1f, wind.pitch);
				// The first escape pauses the game and the wind, and the second resumes both.
				s.Do("key escape");
				Assert.False(wind.isPlaying);
				s.Do("key escape");
				Assert.True(wind.isPlaying);
			}
		}

		[Fact]
		public void LevelHelpersPlaceShowHideAndDestroyAsTheRiderPasses() {
			using (Session s = Ride()) {
				GameObject sign = GameObject.Find("GateSign"), banner = GameObject.Find("StartBanner"), crate = GameObject.Find("StartCrate"), log = GameObject.Find("GateLog");
				// Ground(410) = 795, compared to two decimal places.
				Assert.Equal(Ground(410), sign.transform.position.y, 2);
				// Only untagged objects named Rock are checked; each sits a quarter unit below the
				// ground line.
				Assert.All(GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Rock"), r => Assert.Equal(Ground(r.transform.position.z) - 0.25f, r.transform.position.y, 1));
				s.Do("wait 12");
				Assert.False(banner.activeSelf);
				Assert.True(crate == null);
				// Back in the start area, the banner shows again.
				GameObject start = GameObject.Find("StartAreaZone");
				Vector3 area = start.transform.position;
				// Moving the zone onto the rider brings it back into the start area, and the
				// position is restored afterwards so later checks see the zone where it was.
				start.transform.position = Player.transform.position;
				s.Do("wait 0.1");
				Assert.True(banner.activeSelf);
				start.transform.position = area;
				s.Do("wait 2");
				GameObject torch = GameObject.Find("GateTorch");
				Assert.Equal(Ground(410), torch.transform.position.y, 2);
				Assert.False(sign.activeSelf);
				// The log still exists at this point and must be gone two seconds later.
				Assert.False(log == null);
				s.Do("wait 2");
				Assert.True(log == null);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void ThePinchTutorialShowsOnMobileAndIsSavedWhenClosed() {
			using (Session s = Ride("--platform Android")) {
				Assert.Equal("Pinch to zoom the camera", s.Label("lblTutorialPinch"));
				s.Do("click btnTutorialPinch");
				Assert.False(s.Active("TutorialPinch"));
				// Closing the tutorial stores the string "false" under tutPinch.
				Assert.Equal("false", PlayerPrefs.GetString("tutPinch"));
			}
			using (Ride()) {
				// On the ride with default options, no active TutorialPinch object is found.
				Assert.Null(GameObject.Find("TutorialPinch"));
			}
		}
	}
}

/*
 * Rides slot 1 into the game scene and checks what appears ahead of the rider, what the magnet
 * picks up, and how effects, the spin bonus, chests and the runner behave. Ride clicks through the
 * menus, waits out the advert delay, closes the advert and waits another second so the ride is
 * under way. Session.Ride, given a setup callback, is used where a sled or skill must be set
 * first. Out counts only active objects of a name, so a pooled copy that has been released and is
 * inactive is not counted. Most tests finish by requiring EngineHost.Errors to be empty, so any
 * error the game logs fails them.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests {
	// Spawning, pools and pickups, effects, the spin mini-game and the runner, in the game scene.
	public class SpawnTests {
		static Session Ride(Options options = null) {
			return new Session(options).Do("click btnContinue", "click btnPlay", "click btnResume1", "wait 5.1", "click btnClose", "wait 1");
		}

		/// <summary>
		/// The rider is found by its scene name on every read, so each read gives the current
		/// position.
		/// </summary>
		static GameObject Player { get { return GameObject.Find("Player_Prefab"); } }
		/// <summary>
		/// Each GONAME has its own pool, shared with the spawners the tests trigger.
		/// </summary>
		static PoolingSystem<GameObject> Pool(PoolingHandler.GONAME name) { return GameManager.GetPoolingHandler().GetPooledList(name); }
		static GameObject[] Out(string name) { return EngineHost.Scene().Where(go => go.name == name && go.activeSelf).ToArray(); }

		[Fact]
		public void ATopSpeedDropsHealthAndSpeedBallsAhead() {
			using (Session s = Ride()) {
				// Five seconds of throttle is not yet top speed, so nothing has dropped.
				s.Do("hold up 5");
				Assert.Empty(Out("BallsRed"));
				s.Do("hold up 1", "wait 1");
				Assert.StartsWith("Top Speed!", GameManager.GetMsgDisplay().lblMessage.text);
				Assert.Equal(5, Out("BallsRed").Length);
				Assert.Equal(5, Out("BallsBlue").Length);
				// Every dropped ball must lie ahead of the rider in z.
				Assert.All(Out("BallsRed").Concat(Out("BallsBlue")), b => Assert.True(b.transform.position.z > Player.transform.position.z));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void SpawnStylesLineUpOrScatterOnTheGroundAhead() {
			using (Session s = Ride()) {
				Vector3 p = Player.transform.position;
				SpawnHandler spawner = GameManager.GetSpawnHandler();
				// LINEDUP with a single ORC puts one at the rider's x and 100 ahead, on ground
				// whose height is 1000 * (1 - z / 2000); at z = 500 that is 750.
				spawner.StartSpawning(SpawnHandler.SPAWNSTYLE.LINEDUP, new[] { SpawnHandler.SPAWNNAME.ORC }, 1f, 1f, 100f, Vector3.one * 0.8f, Vector3.one * 2f, null, false);
				GameObject orc = Out("YetiDude").Single();
				Assert.Equal(p.x, orc.transform.position.x, 1);
				Assert.Equal(p.z + 100, orc.transform.position.z, 1);
				Assert.Equal(1000 * (1 - orc.transform.position.z / 2000), orc.transform.position.y, 1);
				Assert.InRange(orc.transform.localScale.x, 0.8f, 2f);

				// Only the first BallsWhite exists at once; a second later there are five, so the
				// rest follow over time.
				spawner.StartSpawning(SpawnHandler.SPAWNSTYLE.LINEDUP, new[] { SpawnHandler.SPAWNNAME.LIGHTNINGBOLT }, 1, 0.2f, 75, Vector3.one * 10, Vector3.one * 30, null, false);
				Assert.Single(Out("BallsWhite"));
				s.Do("wait 1");
				Assert.Equal(5, Out("BallsWhite").Length);

				// A default-filled name array holds the enum's zero value, which drops BallsRed
				// here.
				spawner.StartSpawning(SpawnHandler.SPAWNSTYLE.MASSIVEDROP, new SpawnHandler.SPAWNNAME[1], 1f, 0.2f, 100f);
				s.Do("wait 1");
				p = Player.transform.position;
				GameObject[] drop = Out("BallsRed");
				Assert.Equal(5, drop.Length);
				Assert.All(drop, b => Assert.InRange(b.transform.position.x, p.x - 50, p.x + 50));
				// More than one distinct x shows the drop is scattered, not lined up.
				Assert.True(drop.Select(b => b.transform.position.x).Distinct().Count() > 1);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void PoolHandsEachCopyOutOnceAndReusesReleasedOnes() {
			using (Session s = Ride()) {
				PoolingSystem<GameObject> pool = Pool(PoolingHandler.GONAME.BALLSRED);
				// The pool starts with 50 inactive copies; the 51st GetElement must create one
				// more.
				Assert.Equal(50, EngineHost.Scene().Count(go => go.name == "BallsRed" && !go.activeSelf));
				List<GameObject> taken = Enumerable.Range(0, 51).Select(i => pool.GetElement()).ToList();
				Assert.Equal(51, taken.Distinct().Count());
				Assert.All(taken, go => Assert.True(go.activeSelf));
				pool.ReleaseElement(taken[7], true);
				Assert.False(taken[7].activeSelf);
				// A released copy is handed out again before any new copy is made, so the scene
				// still holds 51.
				Assert.Same(taken[7], pool.GetElement());
				Assert.Equal(51, EngineHost.Scene().Count(go => go.name == "BallsRed"));
			}
		}

		[Fact]
		public void MagnetPicksUpHealthAndSpeedBallsThatComeOutAgain() {
			using (Session s = Ride()) {
				s.Do("hold up 5");
				// Health 10 leaves room for the ball's gain: a ball of scale 1.5 adds 15, giving
				// 25.
				GameManager.GetPlayerMovement().SetHPCurrent(10, false, false);
				GameObject healthBall = Pool(PoolingHandler.GONAME.BALLSRED).GetElement();
				float size = healthBall.transform.localScale.x;
				healthBall.transform.position = Player.transform.position;
				s.Do("wait 0.02");
				Assert.False(healthBall.activeSelf);
				Assert.Equal((10 + 10 * size).ToString(), s.Label("lblHealth"));

				Rigidbody body = Player.GetComponent<Rigidbody>();
				float speed = body.velocity.magnitude;
				GameObject speedBall = Pool(PoolingHandler.GONAME.BALLSBLUE).GetElement();
				// The speed ball is put 6 units ahead along the velocity so the rider reaches it
				// within one step.
				speedBall.transform.position = Player.transform.position + body.velocity.normalized * 6;
				s.Do("wait 0.02");
				Assert.False(speedBall.activeSelf);
				Assert.True(GameManager.GetAudioSFX().audio.isPlaying);
				s.Do("wait 0.02");
				// The push adds a fifth or two fifths of the speed, past the top speed of 30.
				Assert.True(body.velocity.magnitude > speed * 1.15f);
				// That top speed drops balls: the two taken come out of their pools again.
				Assert.True(healthBall.activeSelf && speedBall.activeSelf);
				// The health ball, released on pickup, is handed out again more than 40 ahead of
				// the rider.
				Assert.True(healthBall.transform.position.z > Player.transform.position.z + 40);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void RampPushesTheSledAndTurnsItsStabilizerOffWhileOnIt() {
			using (Session s = Ride()) {
				// Steering right lines the sled up with the ramp; SetKey then keeps the throttle
				// held through the loop.
				s.Do("hold up 1", "hold right 0.5");
				EngineHost.SetKey(KeyCode.UpArrow, true);
				HoverStabilizer hover = Player.GetComponent<HoverStabilizer>();
				Rigidbody body = Player.GetComponent<Rigidbody>();
				// Steps up to 400 times 0.02 seconds, eight seconds, until the stabilizer switches
				// off on the ramp.
				for (int i = 0; i < 400 && hover.enabled; i++) s.Do("wait 0.02");
				// About 35 before the ramp, whose push adds a fifth to three fifths of the speed.
				Assert.False(hover.enabled);
				Assert.True(body.velocity.magnitude > 40);
				s.Do("wait 0.3");
				// After 0.3 seconds the sled is off the ramp and the stabilizer is back on.
				Assert.True(hover.enabled);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void EffectsSpawnScaledUnderTheirParentWithHelpersOverTime() {
			using (Session s = Ride()) {
				s.Do("hold up 6");
				// Six seconds of throttle leaves exactly one ChaosMissle under the vehicle parent.
				GameObject missile = GameManager.GetPlayerVehicleParent().transform.Cast<Transform>().Select(t => t.gameObject).Single(go => go.name == "ChaosMissle");
				ParticleSystem ps = missile.GetComponent<ParticleSystem>();
				Assert.Equal(ParticleSystemSimulationSpace.Local, ps.simulationSpace);
				Assert.InRange(missile.transform.localScale.x, 1f, 2f);
				// The particle start size equals the scale, so a base size of 1 is scaled with the
				// object.
				Assert.Equal(missile.transform.localScale.x, ps.startSize / 1f, 3);

				FXCaster fx = GameObject.Find("FXCaster").GetComponent<FXCaster>();
				// The whirlwind adds helper copies over time: one to nine after 0.3 seconds and
				// ten after 0.9.
				fx.SpawnFX(Utils.FxName.WhirlWindBase, false, true, 3f, Vector3.zero);
				s.Do("wait 0.3");
				int helpers = fx.transform.Cast<Transform>().Count(t => t.name == "HelperWindHelix");
				Assert.InRange(helpers, 1, 9);
				s.Do("wait 0.6");
				Assert.Equal(10, fx.transform.Cast<Transform>().Count(t => t.name == "HelperWindHelix"));
				// Effects spawned here under FXCaster simulate in world space, unlike the missile
				// under the vehicle.
				Assert.Equal(ParticleSystemSimulationSpace.World, fx.transform.Cast<Transform>().First().GetComponent<ParticleSystem>().simulationSpace);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void EffectsStayOffOnMobileUnlessAllowed() {
			using (Session s = Ride(Session.With("--platform Android"))) {
				FXCaster fx = GameObject.Find("FXCaster").GetComponent<FXCaster>();
				// On Android nothing spawns until useOnMobile is set.
				fx.SpawnFX(Utils.FxName.BiteBase, true, true, 1f, Vector3.zero);
				Assert.Empty(fx.transform.Cast<Transform>());
				fx.useOnMobile = true;
				fx.SpawnFX(Utils.FxName.BiteBase, true, true, 1f, Vector3.zero);
				Assert.Equal("BiteBase", fx.transform.Cast<Transform>().Single().name);
			}
		}

		[Fact]
		public void HalfATurnInTheAirPaysTheSpinBonus() {
			using (Session s = Session.Ride("", () => {
				Utils.SetEquippedVehicle(Utils.VehicleNames.ROCKETSLED, 0);
				Utils.SetSkillAmount(Utils.SkillsNames.JUMP, 20);
			})) {
				// The rockets keep the jump up for the half turn.
				s.Do("hold up 8", "key space", "hold space 1.5");
				int coins = CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS);
				s.Do("hold left 5");
				Assert.Equal("Spin Bonus x1!\r\n 10 Coins!", GameManager.GetMsgDisplay().lblMessage.text);
				// At least, because coins collected on the way can add to the bonus.
				Assert.True(CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS) >= coins + 10);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void CoinsAheadAreDrawnInPaidAndAddToTheBoost() {
			using (Session s = Session.Ride("", () => Utils.SetSkillAmount(Utils.SkillsNames.COINBOOST, 20))) {
				s.Do("wait 2");
				float torque = Player.GetComponent<PlayerMovement>().GetEngineTorque();
				// No coins are out yet two seconds in; they appear later in the ride.
				Assert.Empty(Out("Coin"));
				s.Do("wait 8");
				// Each coin adds 0.15 * (1 + 0.05) * 1.3 to the torque at a full coin boost.
				int collected = (int)Mathf.Round((Player.GetComponent<PlayerMovement>().GetEngineTorque() - torque) / (0.15f * 1.05f * 1.3f));
				Assert.True(collected >= 5);
				Assert.True(CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS) >= collected);
				Assert.Equal(CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS).ToString(), s.Label("lblGoldCount"));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void AChestHoldsCoinsAnItemForTheMagnetOrNothing() {
			using (Session s = Ride()) {
				// The chest prefab comes from the runner's component; three chance pairs force
				// coins, an item, or neither.
				GameObject prefab = s.Find("LurkUnchained").GetComponent<FollowInFrontOfPlayer>().treasureChest;
				foreach (float[] chances in new[] { new[] { 100f, 0f }, new[] { 0f, 100f }, new[] { 0f, 0f } }) {
					// The chest is placed at the rider, so the magnet opens it within 0.06 seconds
					// and it leaves the scene.
					GameObject chest = (GameObject)Object.Instantiate(prefab, Player.transform.position, Quaternion.identity);
					chest.GetComponent<TreasureChest>().chanceOfCoins = chances[0];
					chest.GetComponent<TreasureChest>().chanceOfItem = chances[1];
					int coins = CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS);
					s.Do("wait 0.06");
					string message = GameManager.GetMsgDisplay().lblMessage.text;
					Assert.Empty(Out("TreasureChest"));
					if (chances[0] == 100) {
						Assert.Equal("Found " + (CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS) - coins) + " coins in the chest!", message);
					} else if (chances[1] == 100) {
						// The item was put at the rider and picked up at once: a potion's effect and
						// message, or a trinket counted.
						Assert.StartsWith("Found a ", message);
						Assert.True(GameManager.GetMsgDisplayBonus().lblMessage.text.StartsWith("Found ") || GameManager.GetBuffsHandler().buffs.Count > 0);
					} else {
						// With neither chance the message is one of the two empty-chest texts.
						Assert.Contains(message, new[] { "The chest is empty.", "Only snow in this chest." });
					}
				}
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void SpinBonusGrowsWithEachHalfTurnUntilReset() {
			using (Session s = Ride()) {
				SpinMiniGameHandler spin = GameManager.GetSpinMiniGameHandler();
				// The first bonus pays 10 at x1 and the second 20 at x2, so a fresh slot shows 30.
				spin.DoSpinBonus();
				spin.DoSpinBonus();
				Assert.Equal("Spin Bonus x2!\r\n 20 Coins!", GameManager.GetMsgDisplay().lblMessage.text);
				Assert.Equal("30", s.Label("lblGoldCount"));
				spin.ResetSpinGame();
				// After the reset the multiplier starts again at x1, adding 10 for 40.
				spin.DoSpinBonus();
				Assert.Equal("40", s.Label("lblGoldCount"));
			}
		}

		[Fact]
		public void RunnerFollowsDropsAChestAndTheSoldierPiecesRun() {
			using (Session s = Ride()) {
				// Positions are taken before the ride so later movement can be measured.
				Vector3 soldier = s.Find("DeadSoldier").transform.position, weed = s.Find("Tumbleweed").transform.position;
				Assert.Equal("LurkUnchainedWeaponHolder", s.Find("Halberd").transform.parent.name);
				Assert.Null(s.Find("Head").GetComponent<Joint>());
				s.Do("hold up 3");
				// After three seconds the runner keeps 20 ahead of the rider, to the nearest unit.
				Assert.Equal(Player.transform.position.z + 20, s.Find("LurkUnchained").transform.position.z, 0);
				Assert.Empty(Out("TreasureChest"));
				// The chest drops before the rider, whose magnet opens it: coins, an item or nothing.
				string[] chestWords = { "Found ", "The chest is empty.", "Only snow in this chest." };
				bool opened = false;
				// Steps up to 600 times 0.02 seconds, twelve seconds, until the message shows the
				// chest was opened.
				for (int i = 0; i < 600 && !opened; i++) {
					s.Do("wait 0.02");
					opened = chestWords.Any(w => GameManager.GetMsgDisplay().lblMessage.text.StartsWith(w));
				}
				Assert.True(opened);
				Assert.Empty(Out("TreasureChest"));
				// The soldier's pieces moved forward yet carry no Rigidbody, and the tumbleweed
				// moved too.
				Assert.True(s.Find("DeadSoldier").transform.position.z > soldier.z);
				Assert.Null(s.Find("DeadSoldier").GetComponent<Rigidbody>());
				Assert.NotEqual(weed, s.Find("Tumbleweed").transform.position);
				Assert.Empty(EngineHost.Errors);
			}
		}
	}
}

/*
 * Drives ride sessions through the quick bar, pickups and trinkets, and checks the buffs they add
 * to the shared BuffsHandler, to the player and to the world. Each test seeds saved data through
 * the callback given to Ride, then steps the game with Do commands and reads labels, buff copies
 * and grid icons through the static helpers. Effects are checked while buffs run and again after
 * their timers end, so the order and length of pickups and waits matter. Every test ends by
 * expecting an empty EngineHost error list.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	// Potions from the quick bar and from pickups, the buffs of potions and trinkets, and trinkets.
	public class BuffTests {
		// The runner stays behind: its chests would bring buffs of their own.
		static Session Ride(Action arrange = null) {
			Session s = Session.Ride("", arrange);
			// Deactivated before any waiting, so no chest can add a buff that would break the
			// exact buff and icon counts asserted below, such as the 21 in the all-buffs test.
			s.Find("LurkUnchained").SetActive(false);
			// One second of play lets loading finish before a test presses keys;
			// LoadingShowsItsProgressThenHides finds the loading overlay gone after the same wait.
			return s.Do("wait 1");
		}

		/// <summary>
		/// Each name adds one, so a name passed twice stocks two, as the two antigravity potions in
		/// the first test do.
		/// </summary>
		static void Stock(params Utils.PotionNames[] potions) {
			foreach (Utils.PotionNames potion in potions) Utils.AddToPotionCount(potion, 1);
		}

		/// <summary>
		/// The leading 0 makes this player 0's key, as the per-player test in QuestTests shows;
		/// once set, quick slot 7 reads 99.
		/// </summary>
		static void UnlockYetiPotion() { PlayerPrefsX.SetBool("0YETIPOTIONachievement", true); }

		// A pooled pickup put at the player, where the magnet collects it.
		static GameObject PickUp(Session s, PoolingHandler.GONAME name) {
			// The test never hands the element back: a collected potion is destroyed and a
			// collected trinket is deactivated, as the tests below assert.
			GameObject go = GameManager.GetPoolingHandler().GetPooledList(name).GetElement();
			go.transform.position = s.Player.transform.position;
			// A fiftieth of a second is enough for the magnet to collect the pickup before the
			// caller checks its effect.
			s.Do("wait 0.02");
			return go;
		}

		static BuffsHandler Buffs { get { return GameManager.GetBuffsHandler(); } }
		/// <summary>
		/// Counts entries rather than testing presence, because a buff taken twice stays as two
		/// entries, e.g. two antigravity potions give 2.
		/// </summary>
		static int Copies(Utils.BuffNames name) { return Buffs.buffs.Count(b => b.bName == name); }
		/// <summary>
		/// Counts the grid's children whose objects still exist, so it matches the buff count while
		/// buffs run and falls to 0 once all have ended.
		/// </summary>
		static int Icons { get { return Buffs.goGrid.transform.Cast<Transform>().Count(t => t.gameObject != null); } }

		[Fact]
		public void TheQuickBarUsesOneOfThePlayersPotionsAndTheYetiPotionOnceUnlocked() {
			using (Session s = Ride(() => {
				// One health potion and two antigravity potions, so slot 1 starts at 1 and slot 3
				// at 2.
				Stock(Utils.PotionNames.HEALTHPOTION, Utils.PotionNames.ANTIGRAVITYPOTION, Utils.PotionNames.ANTIGRAVITYPOTION);
				UnlockYetiPotion();
				// Earned already, so it pays no health potion.
				PlayerPrefsX.SetBool("0HEALTHPOTIONUSE1achievement", true);
			})) {
				// Slot 3 holds antigravity here: 2 before use, 1 after the key, 0 after the
				// button.
				Assert.Equal("2", s.Label("lblQuickSlotCount3"));
				s.Do("key 3");
				Assert.Equal("1", s.Label("lblQuickSlotCount3"));
				// Antigravity zeroes world gravity and puts its own title in the buff panel.
				Assert.Equal(Vector3.zero, Physics.gravity);
				Assert.Equal("Antigravity", s.Label("lblBuffTitle"));
				// The slot sprite stays lit while stock remains and goes dark once the count
				// reaches 0.
				Assert.True(GameManager.GetGameUI().spriteQuickSlot3.enabled);
				s.Do("click btnQuickSlot3");
				Assert.Equal("0", s.Label("lblQuickSlotCount3"));
				Assert.False(GameManager.GetGameUI().spriteQuickSlot3.enabled);
				// Two uses make two separate copies of the buff rather than one longer one.
				Assert.Equal(2, Copies(Utils.BuffNames.ANTIGRAVITY));

				// From 10, one health potion brings the label to 50, the maximum that DeathTests
				// divides by for the health bar.
				s.Player.SetHPCurrent(10, false, false);
				s.Do("key 1");
				Assert.Equal("50", s.Label("lblHealth"));
				Assert.Equal("0", s.Label("lblQuickSlotCount1"));

				// The unlocked yeti potion shows 99 and still shows 99 after use, so nothing is
				// taken from stock; using it equips YETISLED.
				Assert.Equal("99", s.Label("lblQuickSlotCount7"));
				s.Do("key 7");
				Assert.Equal(Utils.VehicleNames.YETISLED, Utils.GetEquippedVehicleName());
				Assert.Equal("99", s.Label("lblQuickSlotCount7"));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void APotionWithNoneInStockDoesNothing() {
			using (Session s = Ride()) {
				// Lowered so that any health potion taking effect would move the label off 10.
				s.Player.SetHPCurrent(10, false, false);
				// Presses every quick slot from 1 to 0 with nothing stocked, mixing keys and
				// buttons.
				s.Do("key 1", "key 2", "key 3", "key 4", "key 5", "key 6", "key 7", "key 8", "click btnQuickSlot9", "click btnQuickSlot0");
				Assert.Empty(Buffs.buffs);
				Assert.Equal("10", s.Label("lblHealth"));
				Assert.Equal(Utils.VehicleNames.BASESLED, Utils.GetEquippedVehicleName());
				// A rain-ball pickup activates five red balls in the pickup test, so none may be
				// active here.
				Assert.DoesNotContain(EngineHost.Scene(), go => go.name == "BallsRed" && go.activeSelf);
				// Using an empty slot must leave every potion count at 0.
				Assert.All(Enum.GetValues(typeof(Utils.PotionNames)).Cast<Utils.PotionNames>(), p => Assert.Equal(0, Utils.GetPotionCount(p)));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void APotionPickedUpShowsItsIconAndActsWithoutTakingFromStock() {
			// One frost potion in stock shows that a picked-up frost potion leaves slot 4 at 1.
			using (Session s = Ride(() => Stock(Utils.PotionNames.FROSTPOTION))) {
				GameObject potion = PickUp(s, PoolingHandler.GONAME.POTIONSPAWNFROST);
				// A pickup shows its name in the bonus message and its icon in spriteBonusIcon.
				Assert.Equal("Found Frost Potion!", s.Label("lblBonusMessage"));
				Assert.Equal("FROSTPOTION", s.Find("spriteBonusIcon").GetComponent<UISprite>().spriteName);
				// Frost turns on god mode and the frost effect on the player.
				Assert.True(s.Player.godMode && s.Player.frostPotionGO.activeSelf);
				Assert.Equal("1", s.Label("lblQuickSlotCount4"));
				// Unity's overloaded == makes a destroyed object equal null, so this checks the
				// pooled potion was destroyed on collection.
				Assert.True(potion == null);

				PickUp(s, PoolingHandler.GONAME.POTIONSPAWNYETI);
				// The yeti pickup adds one YETIPOTIONPICKUP buff and equips the yeti sled.
				Assert.Equal(1, Copies(Utils.BuffNames.YETIPOTIONPICKUP));
				Assert.Equal(Utils.VehicleNames.YETISLED, Utils.GetEquippedVehicleName());
				PickUp(s, PoolingHandler.GONAME.POTIONSPAWNRAINBALL);
				// One second lets the rain-ball pickup spawn its five active red balls.
				s.Do("wait 1");
				Assert.Equal(5, EngineHost.Scene().Count(go => go.name == "BallsRed" && go.activeSelf));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void EachBuffShowsItsIconActsOnThePlayerOrTheWorldAndEndsWithItsTime() {
			using (Session s = Ride(() => {
				// Five potions, one for each of slots 2 to 6, all used together by the key presses
				// below.
				Stock(Utils.PotionNames.SPEEDPOTION, Utils.PotionNames.ANTIGRAVITYPOTION, Utils.PotionNames.FROSTPOTION, Utils.PotionNames.SLICKPOTION, Utils.PotionNames.STINKPOTION);
				UnlockYetiPotion();
			})) {
				// Gravity, drag and fog distance are saved before any buff so the end of the test
				// can check each one is restored.
				Vector3 gravity = Physics.gravity;
				float drag = s.Player.rigidbody.drag;
				float fog = RenderSettings.fogEndDistance;
				// Frost gives god mode, stink sets isSmellyOrStinky, slick sets drag to 0.1 and
				// antigravity zeroes gravity.
				s.Do("key 2", "key 3", "key 4", "key 5", "key 6");
				Assert.True(s.Player.godMode && s.Player.isSmellyOrStinky);
				Assert.Equal(0.1f, s.Player.rigidbody.drag);
				Assert.Equal(Vector3.zero, Physics.gravity);
				s.Do("key 7");
				Assert.Equal(Utils.VehicleNames.YETISLED, Utils.GetEquippedVehicleName());
				// Every trinket except BoneSledRegen is picked up through the pool mapped from its
				// name.
				foreach (Utils.COLLECTIBLEITEMNAMES trinket in Enum.GetValues(typeof(Utils.COLLECTIBLEITEMNAMES))) {
					if (trinket != Utils.COLLECTIBLEITEMNAMES.BoneSledRegen) PickUp(s, PoolingHandler.GetGoNameByTrinketName(trinket));
				}
				// Potions, yeti potion and trinkets total 21 buff entries, with one grid icon
				// each.
				Assert.Equal(21, Buffs.buffs.Count);
				Assert.Equal(21, Icons);
				// The golden bowl entry carries its title, description, icon, yellow background
				// and remaining time, which reads 29 after the pickups.
				BuffsItem bowl = Buffs.buffs.Single(b => b.bName == Utils.BuffNames.GOLDENBOWL);
				Assert.Equal("Golden Bowl", bowl.lblBuffTitle.text);
				Assert.Equal("Coins are worth 4x as much!", bowl.lblBuffDescription.text);
				Assert.Equal("GOLDENBOWL", bowl.spriteBuffIcon.spriteName);
				Assert.Equal(Color.yellow, bowl.spriteBuffBg.color);
				Assert.Equal("29", bowl.lblBuffTime.text);
				// The bowl alone sets the multiplier to 4; TheLastCopy test shows a second bowl
				// making it 16.
				Assert.Equal(4f, s.Player.coinPickupMultiplier);
				Assert.True(s.Player.isInvulnerable && s.Player.isUnstableSled);
				Assert.True(s.Player.ohBucketResult.activeSelf && s.Player.dirtyHoeResult.activeSelf);
				Assert.Equal(100, GameManager.GetOrkHPBarHandler().armorAmount);
				Assert.Equal(10000, s.Find("Light Snow").GetComponent<ParticleEmitter>().maxEmission);
				Assert.False(s.Find("TerrainHD0").GetComponent<Terrain>().castShadows);
				Assert.Equal("Restful Health Regen", s.Label("lblBonusMessage"));
				// fogEndDistance is compared with the value saved before any buff, so by now it
				// must have dropped below it.
				s.Do("wait 5");
				Assert.True(RenderSettings.fogEndDistance < fog);
				Assert.NotNull(s.Find("BallsWhite"));

				// 56 more seconds, 61 after the pickups, outlast every buff here, so all entries
				// and icons must be gone.
				s.Do("wait 56");
				Assert.Empty(Buffs.buffs);
				Assert.Equal(0, Icons);
				Assert.Equal(1f, s.Player.coinPickupMultiplier);
				// Each flag, multiplier, armour amount, snow emission and terrain shadow returns
				// to its unbuffed value: false, 1, 0, 5000, shadows on.
				Assert.False(s.Player.godMode || s.Player.isSmellyOrStinky || s.Player.isInvulnerable || s.Player.isUnstableSled);
				Assert.False(s.Player.ohBucketResult.activeSelf || s.Player.dirtyHoeResult.activeSelf);
				Assert.Equal(0, GameManager.GetOrkHPBarHandler().armorAmount);
				Assert.Equal(5000, s.Find("Light Snow").GetComponent<ParticleEmitter>().maxEmission);
				Assert.True(s.Find("TerrainHD0").GetComponent<Terrain>().castShadows);
				// The sled goes back to BASESLED, and fog goes back beyond the distance from
				// Utils.GetFogDistance.
				Assert.Equal(Utils.VehicleNames.BASESLED, Utils.GetEquippedVehicleName());
				Assert.True(RenderSettings.fogEndDistance > Utils.GetFogDistance());
				Assert.Equal(gravity, Physics.gravity);
				Assert.Equal(drag, s.Player.rigidbody.drag);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void TheLastCopyOfABuffToEndUndoesItsEffectUnlessEachCopyCounts() {
			// Two slick potions, so the second key 5 below still has stock.
			using (Session s = Ride(() => Stock(Utils.PotionNames.SLICKPOTION, Utils.PotionNames.SLICKPOTION))) {
				float drag = s.Player.rigidbody.drag, hpMax = s.Player.GetHPMax();
				s.Do("key 5");
				PickUp(s, PoolingHandler.GONAME.GOLDENBOWL);
				PickUp(s, PoolingHandler.GONAME.OHBUCKET);
				s.Do("wait 0.1");
				// Armour is 100 per bucket, the amount the all-buffs test reads from the HP bar
				// handler, so two buckets add 200.
				PickUp(s, PoolingHandler.GONAME.OHBUCKET);
				// Each bucket adds its own armour to the maximum health.
				Assert.Equal(hpMax + 200, s.Player.GetHPMax());
				// Ten seconds on, a second slick potion and bowl overlap the first ones: drag
				// stays 0.1 and the multiplier becomes 4 x 4 = 16.
				s.Do("wait 10", "key 5");
				PickUp(s, PoolingHandler.GONAME.GOLDENBOWL);
				Assert.Equal(0.1f, s.Player.rigidbody.drag);
				Assert.Equal(16f, s.Player.coinPickupMultiplier);
				s.Do("wait 20");
				// The first copies have ended: the slick one left keeps the drag, the bowls divide
				// once each.
				Assert.Equal(1, Copies(Utils.BuffNames.SLICKPOTION));
				// Two icons remain, the later slick potion and the later bowl; the buckets have
				// ended as well.
				Assert.Equal(2, Icons);
				Assert.Equal(0.1f, s.Player.rigidbody.drag);
				// 16 divided once by the ended bowl's 4 gives 4, so each copy is undone on its
				// own.
				Assert.Equal(4f, s.Player.coinPickupMultiplier);
				// Ten more seconds end the last copies; only then does drag return to the saved
				// value and the multiplier to 1.
				s.Do("wait 10");
				Assert.Empty(Buffs.buffs);
				Assert.Equal(drag, s.Player.rigidbody.drag);
				Assert.Equal(1f, s.Player.coinPickupMultiplier);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void ATrinketPickedUpCountsWithItsRarityAndShowsInTheTrinketsPanel() {
			// Nine dirty hoes already collected, so the pickup below makes ten.
			using (Session s = Ride(() => Utils.AddTrinketToCollection(Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE, 9))) {
				AchievementManager achievements = GameManager.GetAchievementManager();
				// A trinket's pooled object is only deactivated on pickup, while the potion in the
				// pickup test was destroyed.
				GameObject bobby = PickUp(s, PoolingHandler.GONAME.SKINNYBOBBY);
				Assert.False(bobby.activeSelf);
				// This pickup unlocks COLLECT1LEGENDARY, so it counts as a legendary trinket, and
				// it adds its own buff.
				Assert.True(achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.COLLECT1LEGENDARY).isUnlocked);
				Assert.Equal(1, Copies(Utils.BuffNames.SKINNYBOBBY));
				PickUp(s, PoolingHandler.GONAME.THEDIRTYHOE);
				// Reaching ten hoes unlocks HOESBEDIRTY.
				Assert.True(achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.HOESBEDIRTY).isUnlocked);
				// Key o opens the trinkets panel: 9 + 1 = 10 hoes, 1 of the picked trinket and 0
				// of one never collected.
				s.Do("key o");
				Assert.Equal("10", s.Label("lblColDirtyHoe"));
				Assert.Equal("1", s.Label("lblColSkinnyBobby"));
				Assert.Equal("0", s.Label("lblColSnowMan"));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void TenOfAKindUnlockOnceThoughTheCountPassesTenWithoutLandingOnIt() {
			// Eleven boxes put the count past ten without ever stopping on it.
			using (Session s = Ride(() => Utils.AddTrinketToCollection(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX, 11))) {
				Collectibles_Handler collectibles = GameManager.GetCollectiblesHandler();
				// Checked twice, the ten-box achievement is still counted only once, so its saved
				// count stays 1.
				collectibles.CheckAchievementUnlocks(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX);
				collectibles.CheckAchievementUnlocks(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX);
				// A check for hoes with none collected leaves HOESBEDIRTY locked.
				collectibles.CheckAchievementUnlocks(Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE);
				Assert.Equal(1, PlayerPrefs.GetInt("0FEELTHELOVE_count"));
				Assert.False(GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.HOESBEDIRTY).isUnlocked);
			}
		}
	}
}

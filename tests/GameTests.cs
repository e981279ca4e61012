/*
 * Plays the game through its whole loop in separate fixtures: loading, driving and jumping,
 * records, crashes and death, ending a round, in-game panels and pause, messages, scenery and
 * platform options. Each test opens a Session, seeds saved data through the Ride callback where
 * needed, drives it with scripted commands such as wait, hold, key, click, tilt and quit, and then
 * reads labels, components and saved stats. DeathTests.Crash and its detour are shared with
 * GameOverTests, so changing the course or the crash timing affects both. Results depend on how
 * far the sled gets in the scripted times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class RideTests {
		[Fact]
		public void LoadingShowsItsProgressThenHides() {
			using (Session s = Session.Ride()) {
				// Right after Ride the loading text and percentage are up; one second later all
				// three pieces are hidden.
				Assert.StartsWith("Loading ", s.Label("lblLoadingText"));
				Assert.EndsWith("%", s.Label("lblPercentComplete"));
				Assert.True(s.Active("sliderLoadingObjects"));
				s.Do("wait 1");
				Assert.False(s.Active("lblLoadingText") || s.Active("lblPercentComplete") || s.Active("sliderLoadingObjects"));
			}
		}

		[Fact]
		public void TheSledRunsDownhillDrivesSteersAndJumps() {
			// Jump skill 20 is seeded before the ride, as in the other jump tests.
			using (Session s = Session.Ride("", () => Utils.SetSkillAmount(Utils.SkillsNames.JUMP, 20))) {
				Vector3 start = s.Player.transform.position;
				s.Do("wait 5");
				Vector3 coasted = s.Player.transform.position;
				// Five seconds of coasting must carry the sled more than 20 forward in z and 10
				// down in y.
				Assert.True(coasted.z > start.z + 20 && coasted.y < start.y - 10);
				float speed = s.Player.curVel;
				// The label shows one decimal with trailing zeros and point trimmed: 12.0 reads 12
				// and 12.5 reads 12.5.
				Assert.Equal(speed.ToString("0.0").TrimEnd('0').TrimEnd('.'), s.Label("lblCurrentSpeed"));
				// Three seconds of throttle must add more than 10 to the coasting speed; the check
				// comes at the end.
				s.Do("hold up 3");
				float driven = s.Player.curVel;
				s.Do("hold right 1");
				// Holding right moves the sled toward positive x.
				Assert.True(s.Player.transform.position.x > coasted.x + 1);
				s.Do("key space");
				// Just after the jump the front wheel is off the ground and the hang time still
				// reads 0.00.
				Assert.False(s.Player.frontLeftWheel.isGrounded);
				Assert.Equal("0.00", s.Label("lblSpeedAndHangTime").Split(' ')[0]);
				s.Do("wait 4");
				// Four seconds later the sled has landed and the label's first word holds the hang
				// time.
				Assert.NotEqual("0.00", s.Label("lblSpeedAndHangTime").Split(' ')[0]);
				Assert.True(driven > speed + 10);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void DownBrakesInTheAirWithAirBrakes() {
			// Two rides differing only in the air-brake skill; 20 points must cut horizontal speed
			// by more than 2 compared with 0.
			Assert.True(FlightSpeedAfterDown(20) < FlightSpeedAfterDown(0) - 2);
		}

		static float FlightSpeedAfterDown(int airBrakes) {
			using (Session s = Session.Ride("", () => {
				Utils.SetSkillAmount(Utils.SkillsNames.JUMP, 20);
				Utils.SetSkillAmount(Utils.SkillsNames.AIRBRAKES, airBrakes);
			})) {
				// Eight seconds to gain speed, a jump, 0.3 seconds to get airborne, then one
				// second of down.
				s.Do("wait 8", "key space", "wait 0.3", "hold down 1");
				Vector3 v = s.Player.rigidbody.velocity;
				// Only the horizontal part of the velocity counts, so the fall does not hide the
				// braking.
				return new Vector3(v.x, 0, v.z).magnitude;
			}
		}

		[Fact]
		public void JumpsAreAtMostOneASecond() {
			using (Session s = Session.Ride()) {
				// isJumping still holds at 0.5 seconds and has cleared by 1.1 seconds.
				s.Do("wait 8", "key space");
				Assert.True(s.Player.isJumping);
				s.Do("wait 0.5");
				Assert.True(s.Player.isJumping);
				s.Do("wait 0.6");
				Assert.False(s.Player.isJumping);
			}
		}

		[Fact]
		public void RocketsFireInTheAirWhileTheFuelLasts() {
			using (Session s = Session.Ride("", () => {
				// The rocket sled is equipped in slot 0 and jump skill 20 gets it into the air,
				// where rockets fire.
				Utils.SetEquippedVehicle(Utils.VehicleNames.ROCKETSLED, 0);
				Utils.SetSkillAmount(Utils.SkillsNames.JUMP, 20);
			})) {
				OrkRocketFuelBarHandler fuel = GameManager.GetOrkRocketFuelBarHandler();
				s.Do("wait 8");
				float full = fuel.curRocketFuelLevel;
				// 0.6 seconds of space jumps and fires, so the fuel drops below its level at eight
				// seconds.
				s.Do("hold space 0.6");
				Assert.True(fuel.curRocketFuelLevel < full);
				// Three more seconds drain the tank to 0; the fuel bar reads 0 and the rocket
				// sound has stopped.
				s.Do("hold space 3");
				Assert.Equal(0, fuel.curRocketFuelLevel);
				Assert.Equal(0, s.Find("ProgressBarRocketFuel").GetComponent<UISlider>().value);
				Assert.False(GameManager.GetAudioPlayerRockets().isPlaying);
			}
		}

		[Fact]
		public void CameraKeysCycleTheModesWithTheirMessage() {
			using (Session s = Session.Ride()) {
				MasterCamera cam = GameManager.GetMasterCamera();
				// Key c goes to first person, g then to scroll cam, and c again to auto cam, which
				// is ORBITALAUTO.
				s.Do("key c");
				Assert.Equal(MasterCamera.CameraRotation.FP, cam.cameraRotationMode);
				Assert.Equal("First Person Cam", s.Label("lblBonusMessage"));
				s.Do("key g");
				Assert.Equal("Scroll Cam", s.Label("lblBonusMessage"));
				s.Do("key c");
				Assert.Equal("Auto Cam", s.Label("lblBonusMessage"));
				Assert.Equal(MasterCamera.CameraRotation.ORBITALAUTO, cam.cameraRotationMode);
			}
		}

		[Fact]
		public void GearsFollowTheWheelSpeed() {
			using (Session s = Session.Ride()) {
				// Starts in gear 0; after ten seconds of throttle it must have shifted up with
				// front wheel rpm times the current gear ratio still under maxEngineRPM.
				Assert.Equal(0, s.Player.currentGear);
				s.Do("hold up 10");
				PlayerMovement p = s.Player;
				Assert.True(p.frontLeftWheel.rpm * p.gearRatio[p.currentGear] < p.maxEngineRPM);
				Assert.True(p.currentGear > 0);
			}
		}
	}

	public class RecordTests {
		[Fact]
		public void RecordsShowTheirMessagePayCoinsAndUnlockAchievements() {
			using (Session s = Session.Ride("", () => {
				// Rocket sled and jump skill 20, as in the rocket test, give both a speed record
				// and a long hang time.
				Utils.SetEquippedVehicle(Utils.VehicleNames.ROCKETSLED, 0);
				Utils.SetSkillAmount(Utils.SkillsNames.JUMP, 20);
			})) {
				s.Do("wait 8");
				// By eight seconds a top speed record has shown and paid at least 50 coins,
				// matched by the gold label.
				Assert.StartsWith("Top Speed!", s.Label("lblMessage"));
				int coins = CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS);
				Assert.True(coins >= 50);
				Assert.Equal(coins.ToString(), s.Label("lblGoldCount"));
				AchievementManager achievements = GameManager.GetAchievementManager();
				// HIGHSPEED must be unlocked exactly when curVel is above 50 at this moment.
				Assert.Equal(s.Player.curVel > 50, achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.HIGHSPEED).isUnlocked);
				// A jump held up by the rockets; the record shows on landing.
				s.Do("hold up 8", "key space", "hold space 1.5");
				// Polls every half second, at most 40 times or 20 seconds, until the hang time
				// label leaves 0.00, which happens on landing.
				for (int i = 0; i < 40 && s.Label("lblSpeedAndHangTime").StartsWith("0.00"); i++) s.Do("wait 0.5");
				// The invariant culture makes the decimal point parse the same on any machine
				// locale.
				float hang = float.Parse(s.Label("lblSpeedAndHangTime").Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
				Assert.StartsWith("New Top Hangtime!", s.Label("lblMessage"));
				Assert.True(CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS) > coins);
				// A hang over 5 seconds unlocks BIGAIR, and LONGAIR must match whether it passed
				// 10.
				Assert.True(hang > 5);
				Assert.True(achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.BIGAIR).isUnlocked);
				Assert.Equal(hang > 10, achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.LONGAIR).isUnlocked);
				Assert.True(achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.HIGHSPEED).isUnlocked);
			}
		}

	}

	public class DeathTests {
		// Rides into the first boulder; then around it into the second.
		public static Session Crash() {
			// Twenty seconds of throttle and twenty of waiting stop the sled against the first
			// boulder, hurt but alive.
			return Session.Ride().Do("hold up 20", "wait 20");
		}

		/// <summary>
		/// Shared with GameOverTests, so changing these steps moves where the fatal crash happens
		/// for both.
		/// </summary>
		public static readonly string[] AroundTheFirstBoulderIntoTheSecond = { "hold right 2", "hold up 5", "hold left 2", "wait 12" };

		[Fact]
		public void ASharpLossOfSpeedHurtsAndZeroHealthKills() {
			using (Session s = Crash()) {
				float hp = s.Player.GetHPCurrent();
				// The first crash leaves 1 to 20 health of 50, and the bar reads hp / 50 to three
				// places: 15 health gives 0.3.
				Assert.InRange(hp, 1, 20);
				Assert.Equal(hp.ToString(), s.Label("lblHealth"));
				Assert.Equal(hp / 50f, s.Find("progressBarHP").GetComponent<UISlider>().value, 3);
				// The reference is taken before the second crash so isDying is read on the same
				// player object afterwards.
				PlayerMovement player = s.Player;
				s.Do(AroundTheFirstBoulderIntoTheSecond);
				Assert.True(player.isDying);
				Assert.Equal("0", s.Label("lblHealth"));
				Assert.True(s.Active("ArmatureRagdoll"));
				Assert.Equal("RootBone", GameManager.GetMasterCamera().player.name);
				// The second crash is the first death; the stats record over 1500 distance and at
				// least 50 damage, a full health bar.
				Assert.Equal(1, Utils.GetPlayerStat(Utils.PSTATS.DEATHS));
				Assert.True(Utils.GetPlayerStat(Utils.PSTATS.DISTANCETRAVELED) > 1500);
				Assert.True(Utils.GetPlayerStat(Utils.PSTATS.DAMAGETAKEN) >= 50);
				// Eight seconds after death the player prefab is inactive and the stats panel
				// shows the new speed record, the distance and the finish button.
				s.Do("wait 8");
				Assert.False(s.Active("Player_Prefab"));
				Assert.True(s.Active("pnlStats"));
				Assert.True(s.Active("lblTopSpeedRecord_NewRecordSet"));
				Assert.Equal(Utils.GetPlayerStat(Utils.PSTATS.DISTANCETRAVELED).ToString(), s.Label("lblDistanceTraveled"));
				Assert.True(s.Active("btnFinishGame"));
			}
		}

		[Fact]
		public void AHardHitLeavesTheSledOnTheSlopeAndItRidesOn() {
			using (Session s = Crash()) {
				Vector3 stopped = s.Player.transform.position;
				s.Do("wait 5");
				// Five seconds after the first crash the sled has moved less than 1 and is nearly
				// still, so it stays on the slope.
				Assert.True(Vector3.Distance(stopped, s.Player.transform.position) < 1);
				Assert.True(s.Player.curVel < 1);
				// The detour without its final wait must bring the sled past z 1510 at more than
				// 10.
				s.Do("hold right 2", "hold up 5", "hold left 2");
				Assert.True(s.Player.transform.position.z > 1510);
				Assert.True(s.Player.curVel > 10);
			}
		}

		[Fact]
		public void TheRagdollLandsAndBreaksBones() {
			using (Session s = Crash().Do(AroundTheFirstBoulderIntoTheSecond)) {
				GameObject ragdoll = s.Find("ArmatureRagdoll");
				float y = ragdoll.transform.position.y;
				s.Do("wait 8");
				// Eight seconds later the ragdoll is within 2 below or 1 above its height at
				// death, so it has come to rest.
				Assert.InRange(ragdoll.transform.position.y, y - 2, y + 1);
				int bones = GameManager.GetDeathHitGroundManager().bonesBroken;
				Assert.True(bones > 0);
				Assert.Equal(bones.ToString(), s.Label("lblBrokenBones"));
				// A speed potion used with no rider left pushes nothing.
				Utils.AddToPotionCount(Utils.PotionNames.SPEEDPOTION, 1);
				// Only checks that no engine error is logged when the slot is clicked after death.
				s.Do("click btnQuickSlot2");
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void TheRecordSpeedIsSavedAsMilliseconds() {
			using (Session s = Crash()) {
				float top = s.Player.curVel;
				s.Do(AroundTheFirstBoulderIntoTheSecond);
				s.Do("wait 8");
				int saved = Utils.GetPlayerStat(Utils.PSTATS.TOPSPEEDRECORD);
				// The top speed stat is stored in thousandths: 52345 shows as 52.345, and more
				// than 50000 means faster than 50.
				Assert.True(saved > 50000);
				Assert.Equal((saved / 1000.0).ToString(), s.Label("lblTopSpeedRecord"));
			}
		}
	}

	public class GameOverTests {
		[Fact]
		public void BackToTheMainMenuEndsTheRound() {
			// The yeti sled is equipped before the ride and again during it, so the menu must
			// reset it to BASESLED.
			using (Session s = Session.Ride("", () => Utils.SetEquippedVehicle(Utils.VehicleNames.YETISLED, 0))) {
				s.Do("wait 3");
				// Money and the used-coins flag are set during the round so the menu can be seen
				// to clear them.
				GameManager.AddMoney(500);
				GameManager.SetHasUsedCoinsThisRound(true);
				GameManager.GetVehiclesHandler().SetEquippedVehicle(Utils.VehicleNames.YETISLED);
				s.Do("key escape", "click btnDisplayQuitMenu", "click btnBackToMainMenu");
				Assert.Equal("Menu", Application.loadedLevelName);
				Assert.False(GameManager.IsInGame());
				Assert.Equal(0, GameManager.GetMoney());
				Assert.False(GameManager.GetHasUsedCoinsThisRound());
				Assert.Equal(Utils.VehicleNames.BASESLED, Utils.GetEquippedVehicleName());
				// Leaving through the pause menu, which stops time, must leave the time scale back
				// at 1.
				Assert.Equal(1f, Time.timeScale);
				// btnResume1 picks player 0, as btnResume2 picks player 1 in AchievementTests; 5.1
				// seconds later the next level has loaded.
				s.Do("click btnPlay", "click btnResume1", "wait 5.1");
				Assert.Equal("AdDungeonLurk", Application.loadedLevelName);
			}
		}

		[Fact]
		public void FinishingAfterDeathShowsTheResults() {
			// Crash, detour and eight seconds reach the stats panel that DeathTests checks.
			using (Session s = DeathTests.Crash().Do(DeathTests.AroundTheFirstBoulderIntoTheSecond).Do("wait 8")) {
				// Finishing loads Zone1Results with the death and distance stats, and continue
				// goes back to Menu.
				s.Do("click btnGameOver", "click btnFinishGame");
				Assert.Equal("Zone1Results", Application.loadedLevelName);
				Assert.Equal(1, Utils.GetPlayerStat(Utils.PSTATS.DEATHS));
				Assert.Equal(Utils.GetPlayerStat(Utils.PSTATS.DISTANCETRAVELED).ToString(), s.Label("lblDistanceTraveled"));
				s.Do("click btnContinue");
				Assert.Equal("Menu", Application.loadedLevelName);
			}
		}
	}

	public class InGameUiTests {
		[Fact]
		public void PanelsOpenPauseAndCloseResume() {
			using (Session s = Session.Ride()) {
				// Each pair is a key and the panel it opens; every panel must pause time at 0, and
				// escape must close it and resume at 1.
				foreach (string[] keyAndPanel in new[] { new[] { "F1", "pnlHelp" }, new[] { "i", "Ngui_Shop" }, new[] { "o", "pnlTrinkets" }, new[] { "p", "pnlAchievements" }, new[] { "escape", "pnlInGameMain" } }) {
					s.Do("key " + keyAndPanel[0]);
					Assert.True(s.Active(keyAndPanel[1]));
					Assert.Equal(0f, Time.timeScale);
					s.Do("key escape");
					Assert.False(s.Active(keyAndPanel[1]));
					Assert.Equal(1f, Time.timeScale);
				}
				// The quit panel is reached from the pause menu, and back to game resumes without
				// another escape.
				s.Do("key escape", "click btnDisplayQuitMenu");
				Assert.True(s.Active("pnlQuit"));
				s.Do("click btnBackToGame");
				Assert.False(s.Active("pnlQuit"));
				Assert.Equal(1f, Time.timeScale);
			}
		}

		[Fact]
		public void SettingsAreSavedForTheNextRun() {
			using (Session s = Session.Ride()) {
				// Toggles full screen and the quick bar and picks trinkets as the starting screen.
				s.Do("key escape", "click btnDisplayMenuSettings", "click btnFullScreen", "click btnSettingsQuickBar",
					"click btnDisplaySettingsStartingScreen", "click btnSettings_SetStartingMenuTrinkets");
				Assert.True(Screen.fullScreen);
				Assert.Equal(Vector3.zero, s.Find("pnlQuickBar").transform.localPosition);
				// After quit, Restart opens a new session, so only what the settings saved can
				// carry over.
				s.Do("quit");
				using (Session again = s.Restart()) {
					// The trinkets panel chosen as starting screen is open with time paused, and
					// full screen and the hidden quick bar are kept.
					again.Do("click btnContinue", "click btnPlay", "click btnResume1", "wait 5.1", "click btnClose");
					Assert.True(again.Active("pnlTrinkets"));
					Assert.Equal(0f, Time.timeScale);
					Assert.True(Screen.fullScreen);
					Assert.False(Utils.GetPnlQuickBarDisplayStatus());
				}
			}
		}

		[Fact]
		public void F5HidesAndShowsTheHud() {
			using (Session s = Session.Ride()) {
				Vector3 home = s.Find("pnlHud").transform.localPosition;
				s.Do("key F5");
				// F5 moves the HUD panel to 9999 on every axis, and a second press puts it back at
				// its place.
				Assert.Equal(new Vector3(9999, 9999, 9999), s.Find("pnlHud").transform.localPosition);
				s.Do("key F5");
				Assert.Equal(home, s.Find("pnlHud").transform.localPosition);
			}
		}

		[Fact]
		public void PauseStopsTimeSoundsAndAnimationsButTheShops() {
			// A jump after three seconds starts the falling sound that the pause must stop.
			using (Session s = Session.Ride().Do("wait 3", "key space")) {
				AudioSource falling = s.Find("Audio_Player_Falling").GetComponent<AudioSource>();
				Animation rider = s.Player.sledderAlive.GetComponent<Animation>();
				Assert.True(falling.isPlaying);
				s.Do("key i");
				AudioSource shop = s.Find("Ngui_Shop").GetComponent<AudioSource>();
				Assert.Equal(0f, Time.timeScale);
				Assert.False(falling.isPlaying);
				Assert.False(rider.enabled);
				// The shop opened with i keeps its own audio playing while time, the falling sound
				// and the rider animation stop.
				Assert.True(shop.isPlaying);
				Vector3 paused = s.Player.transform.position;
				s.Do("wait 1");
				// With the time scale at 0, a second of waiting must not move the player.
				Assert.Equal(paused, s.Player.transform.position);
				// A tenth of a second after closing the shop, the sound and animation are running
				// again.
				s.Do("key i", "wait 0.1");
				Assert.True(falling.isPlaying);
				Assert.True(rider.enabled);
			}
		}
	}

	public class MessageTests {
		[Fact]
		public void ToolTipsShowOnceARoundAndMessagesClear() {
			using (Session s = Session.Ride().Do("wait 8")) {
				// The message shown by eight seconds clears within 3.1 more.
				Assert.True(s.Active("lblMessage"));
				s.Do("wait 3.1");
				Assert.False(s.Active("lblMessage"));
				ToolTipHandler tips = GameManager.GetToolTipHandler();
				// A tooltip shown for 2 seconds hides after 2.1, and asking for the same one again
				// in the round shows nothing.
				tips.ShowToolTip(ToolTipHandler.TOOLTIPNAME.SHOP, 2f);
				Assert.True(s.Active("ttSHOP"));
				s.Do("wait 2.1");
				Assert.False(s.Active("ttSHOP"));
				tips.ShowToolTip(ToolTipHandler.TOOLTIPNAME.SHOP, 2f);
				Assert.False(s.Active("ttSHOP"));
			}
		}
	}

	public class SceneryTests {
		[Fact]
		public void TheSmallComponentsRunThroughARide() {
			using (Session s = Session.Ride().Do("wait 10")) {
				Vector3 player = s.Player.transform.position;
				// The sky sphere sits on the player, and the snow emitter trails 20 behind in z,
				// compared to whole units.
				Assert.Equal(player, s.Find("SkySphere").transform.position);
				Assert.Equal(player.z - 20, s.Find("Light Snow").transform.position.z, 0);
				Assert.Equal(Color.black, CameraFade.color);
				// No immediate-mode labels on the default platform, unlike the editor platform
				// test below, where one holds FPS.
				Assert.Empty(EngineHost.GuiLabels);
				// Loads the menu level and checks the PersistentData object survives the change.
				Assert.True(PersistentDataKept());
				Assert.Empty(EngineHost.Errors);
			}
		}

		static bool PersistentDataKept() {
			EngineHost.LoadLevel("Menu");
			return GameObject.Find("PersistentData") != null;
		}

		[Fact]
		public void TheFpsCounterShowsInTheEditorAndToggles() {
			// The editor platform option shows the FPS label, and the settings button hides it.
			using (Session s = Session.Ride("--platform WindowsEditor").Do("wait 1")) {
				Assert.Contains("FPS", EngineHost.GuiLabels);
				s.Do("key escape", "click btnDisplayMenuSettings", "click btnSettingsFps");
				Assert.Empty(EngineHost.GuiLabels);
			}
		}
	}

	public class PlatformTests {
		[Fact]
		public void KongregateOnTheWebSubmitsTheStats() {
			// The web player platform with the merchant option logs each stat submission as an
			// external call: top speed by eight seconds, best hang time after a jump.
			using (Session s = Session.Ride("--platform WindowsWebPlayer --merchant KONGREGATE", () => Utils.SetSkillAmount(Utils.SkillsNames.JUMP, 20)).Do("wait 8")) {
				Assert.Contains(s.Log, l => l.StartsWith("[external] kongregate.stats.submit(TopSpeed, "));
				s.Do("hold up 8", "key space", "wait 6");
				Assert.Contains(s.Log, l => l.StartsWith("[external] kongregate.stats.submit(BestHangTime, "));
			}
		}

		[Fact]
		public void AndroidSteersByTiltAndHidesTheDesktopObjects() {
			using (Session s = Session.Ride("--platform Android").Do("wait 3")) {
				// On Android the HD terrain pager is off, a tilt of 0.8 on x steers right within a
				// second, and the keyboard help is not shown after key i.
				Assert.False(s.Active("TerrainPagerHD"));
				float x = s.Player.transform.position.x;
				s.Do("tilt 0.8 0 0", "wait 1");
				Assert.True(s.Player.transform.position.x > x + 1);
				s.Do("key i");
				Assert.False(s.Active("lblHelpKeyboard"));
			}
		}
	}
}

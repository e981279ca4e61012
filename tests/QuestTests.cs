/*
 * Covers achievements and quests over ride sessions. AchievementTests seed saved flags whose keys
 * join the player number, the achievement name and a suffix, drive until an unlock and read the
 * popup, the saved count and date, the payout and the achievements panel. QuestTests move the
 * quest giver onto the rider's path, let the rider meet it and check the dialog, the trade of
 * conditions for rewards, the lite upgrade path and the quest log. Both rely on the player number
 * prefix keeping each player's saved data apart.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests {
	public class AchievementTests {
		/// <summary>
		/// GameObject.Find sees only active objects, so a row is found only while its panel is
		/// open, hence key p before the row lookups.
		/// </summary>
		static AchievementItem Item(string name) { return GameObject.Find(name).GetComponent<AchievementItem>(); }
		static string Text(GameObject label) { return label.GetComponent<UILabel>().text; }

		// Drives on until the achievement unlocks.
		static void DriveUntil(Session s, Utils.ACHIEVEMENTNAMES name) {
			// Holds throttle in half-second steps, at most 40 of them or 20 seconds, and stops as
			// soon as the achievement unlocks.
			for (int i = 0; i < 40 && !GameManager.GetAchievementManager().GetAchievementByName(name).isUnlocked; i++) s.Do("hold up 0.5");
		}

		[Fact]
		public void AnAchievementIsSavedShownAndPaidOnceAndTheLastUnlocksTheYetiPotion() {
			// Every achievement but High Speed and the Yeti Potion is already earned.
			using (Session s = Session.Ride("", () => {
				foreach (Utils.ACHIEVEMENTNAMES name in Enum.GetValues(typeof(Utils.ACHIEVEMENTNAMES))) {
					// With all the others earned, unlocking HIGHSPEED completes the set and in
					// turn unlocks YETIPOTION.
					if (name != Utils.ACHIEVEMENTNAMES.HIGHSPEED && name != Utils.ACHIEVEMENTNAMES.YETIPOTION) PlayerPrefsX.SetBool("0" + name + "achievement", true);
				}
			})) {
				// The yeti slot reads 0 until that last unlock and 99 after it.
				Assert.Equal("0", s.Label("lblQuickSlotCount7"));
				DriveUntil(s, Utils.ACHIEVEMENTNAMES.HIGHSPEED);
				// An unlock saves the flag, a count of 1 and the date in the short format.
				Assert.Equal(1, PlayerPrefs.GetInt("0HIGHSPEEDachievement"));
				Assert.Equal(1, PlayerPrefs.GetInt("0HIGHSPEED_count"));
				Assert.Equal(DateTime.Now.ToShortDateString(), PlayerPrefs.GetString("0HIGHSPEED_dateAchieved"));
				AchievementItem popup = Item("achievementPopup");
				Assert.Equal("High Speed", Text(popup.lblTitle));
				Assert.Equal("You went faster than 50.", Text(popup.lblDescription));
				// The popup shows the reward of one speed potion, which lands in stock.
				Assert.Equal("1 Speed Potions", Text(popup.lblReward));
				Assert.True(GameManager.GetAudioAchievementSong().isPlaying);
				Assert.True(s.Find("Audio_FX").GetComponent<AudioSource>().isPlaying);
				Assert.Equal(1, Utils.GetPotionCount(Utils.PotionNames.SPEEDPOTION));
				// The unlock is also written to the log as a stat of 1.
				Assert.Contains("[log] Stat HIGHSPEED: 1", s.Log);

				// Earned again: counted, not paid.
				GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.HIGHSPEED);
				// A second unlock raises the saved count to 2 but pays no second potion.
				Assert.Equal(2, PlayerPrefs.GetInt("0HIGHSPEED_count"));
				Assert.Equal(1, Utils.GetPotionCount(Utils.PotionNames.SPEEDPOTION));

				Assert.True(GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.YETIPOTION).isUnlocked);
				Assert.Equal("99", s.Label("lblQuickSlotCount7"));
				// Popups queue: eight seconds later the yeti potion's shows, and eight more hide
				// the container.
				s.Do("wait 8");
				Assert.Equal("Yeti Potion", Text(popup.lblTitle));
				Assert.Equal("1 Yeti Potion Unlocked", Text(popup.lblReward));
				s.Do("wait 8");
				Assert.False(popup.achievementContainer.activeSelf);

				s.Do("key p");
				AchievementItem row = Item("achievementHIGHSPEED");
				DateTime today = DateTime.Today;
				// The row writes the earned date as month, day and year joined by dots, with no
				// zero padding.
				Assert.Equal("EARNED: " + today.Month + "." + today.Day + "." + today.Year, Text(row.lblDate));
				Assert.Equal("You went faster than 50.", Text(row.lblDescription));
				// The unlock count of 2 comes from the second unlock above.
				Assert.Equal("2", Text(row.lblUnlockedAmount));
				Assert.Equal("1 Speed Potions", Text(row.lblReward));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void EachPlayerHasHisOwnAchievements() {
			using (Session s = Session.Ride()) {
				DriveUntil(s, Utils.ACHIEVEMENTNAMES.HIGHSPEED);
				// Back to the menu and into the second slot, which makes the current player 1.
				s.Do("key escape", "click btnDisplayQuitMenu", "click btnBackToMainMenu", "click btnPlay", "click btnResume2", "wait 5.1", "click btnClose");
				Assert.Equal(1, Utils.GetCurrentPlayerID());
				Assert.False(GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.HIGHSPEED).isUnlocked);
				// Player 1 has no key at all while player 0's flag stays 1, so unlocks are kept
				// per player.
				Assert.False(PlayerPrefs.HasKey("1HIGHSPEEDachievement"));
				Assert.Equal(1, PlayerPrefs.GetInt("0HIGHSPEEDachievement"));
				s.Do("key p");
				Assert.Equal("LOCKED", Text(Item("achievementHIGHSPEED").lblDate));
				// A locked row reads LOCKED and gives the description as a goal rather than a
				// deed.
				Assert.Equal("Go faster than 50.", Text(Item("achievementHIGHSPEED").lblDescription));
			}
		}

		[Fact]
		public void TimeInTheZoneCountsFromEachEntryToItsLeaving() {
			// By ten seconds the rider is inside the InTheZone object.
			using (Session s = Session.Ride().Do("wait 10")) {
				Assert.Equal("In the Zone", s.Label("lblBonusMessage"));
				AchievementManager achievements = GameManager.GetAchievementManager();
				GameObject zone = s.Find("InTheZone");
				Vector3 course = zone.transform.position;
				// Out after a short stay, and back a minute later for two seconds: no minute in it.
				zone.transform.position = course + Vector3.up * 5000;
				s.Do("wait 1");
				Assert.Equal("Zone Drop Out", s.Label("lblBonusMessage"));
				// 59 seconds out, then 2 seconds back: counted from the first entry to the last
				// leaving this would pass a minute, but each stay is counted on its own, so
				// ZONETIME1 stays locked.
				s.Do("wait 59");
				zone.transform.position = course;
				s.Do("wait 2");
				Assert.Equal("In the Zone", s.Label("lblBonusMessage"));
				zone.transform.position = course + Vector3.up * 5000;
				s.Do("wait 1");
				Assert.Equal("Zone Drop Out", s.Label("lblBonusMessage"));
				Assert.False(achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.ZONETIME1).isUnlocked);
				// Stopped by the first boulder inside the zone, then around it and out.
				zone.transform.position = course;
				// A 65-second stay against the first boulder passes a minute, so leaving unlocks
				// ZONETIME1 but not ZONETIME5.
				s.Do("wait 65", "hold right 2", "hold up 5", "hold left 2", "wait 1");
				Assert.Equal("Zone Drop Out", s.Label("lblBonusMessage"));
				Assert.True(achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.ZONETIME1).isUnlocked);
				Assert.False(achievements.GetAchievementByName(Utils.ACHIEVEMENTNAMES.ZONETIME5).isUnlocked);
				Assert.Empty(EngineHost.Errors);
			}
		}
	}

	public class QuestTests {
		/// <summary>
		/// Looked up by name on each use, so it always reads the object currently in the scene.
		/// </summary>
		static GameObject Giver { get { return GameObject.Find("SkinnyBobbyQuest"); } }

		// Moves the quest giver onto the ground on the rider's line at z.
		static void PlaceGiver(float z) {
			Giver.transform.position = new Vector3(1000, 1000, z);
			// targetPosition is set to the new point too, so both agree before JustPlace puts the
			// giver on the ground.
			Giver.GetComponent<QuestsSkinnyBobby>().targetPosition = Giver.transform.position;
			Giver.GetComponent<PlaceOnGround>().JustPlace();
		}

		// A ride to the quest giver, met at a crawl.
		static Session Meet(string options, Action arrange) {
			// The four seconds after placing at z 260 bring the rider to the giver slowly enough
			// for the quest dialog, unlike the fast meeting in the next test.
			Session s = Session.Ride(options, arrange).Do("wait 5");
			PlaceGiver(260);
			return s.Do("wait 4");
		}

		[Fact]
		public void TheGiverWaitsAheadAndAsksAFastRiderToSlowDown() {
			using (Session s = Session.Ride().Do("wait 5")) {
				Vector3 player = s.Player.transform.position;
				// Left alone, the giver already waits ahead in z and within 18 of the rider in x.
				Assert.True(Giver.transform.position.z > player.z && Math.Abs(Giver.transform.position.x - player.x) <= 18);
				// Placed at z 600 and reached after 15 seconds at 40 or more, it asks the rider to
				// go back with one of its slow-down messages and offers no turn in.
				PlaceGiver(600);
				s.Do("wait 15");
				Assert.True(s.Player.curVel >= 40);
				Assert.Equal("Go Back", s.Label("lblDialogTitle"));
				Assert.Contains(s.Label("lblDialogDescription"), Giver.GetComponent<QuestsTrigger>().slowDownMessages);
				Assert.False(s.Active("btnTurnInQuest"));
				// A fast meeting leaves input on and drag unchanged, unlike the slow meeting,
				// which sets drag to 50.
				Assert.True(s.Player.isUserInputEnabled);
				// The giver's collider is off after this meeting, and 5.1 seconds after exit the
				// dialog is gone with the giver still ahead.
				Assert.False(Giver.GetComponent<Collider>().enabled);
				float drag = s.Player.rigidbody.drag;
				s.Do("click btnExit");
				Assert.Equal(drag, s.Player.rigidbody.drag);
				s.Do("wait 5.1");
				Assert.False(s.Active("pnlQuestDialogBox"));
				Assert.True(Giver.transform.position.z > s.Player.transform.position.z);
			}
		}

		[Fact]
		public void TurningInAQuestTradesItsConditionsForItsRewards() {
			using (Session s = Meet("", () => {
				// Sets the current quest to 4 and seeds exactly its conditions: 1000 coins, 2
				// frost potions, 2 heart shaped boxes and jump 3.
				Utils.AddToCurrentQuest(4);
				CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, 1000, true);
				Utils.AddToPotionCount(Utils.PotionNames.FROSTPOTION, 2);
				Utils.AddTrinketToCollection(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX, 2);
				Utils.SetSkillAmount(Utils.SkillsNames.JUMP, 3);
			})) {
				PlayerMovement player = s.Player;
				Transform sled = player.playerVehicles[0].transform;
				Assert.Equal("A Gift for Mum", s.Label("lblDialogTitle"));
				Assert.Equal("Requires: Coins: 1000. Trinkets: 2 Heart Shaped Boxes. Potions: 2 Frost Potions. Have Skills: 3 Jump. ", s.Label("lblDialogResult"));
				Assert.Equal("Turn In", s.Label("lblBtnTurnIn"));
				// Meeting the giver slowly locks input on player and UI, sets drag to 50, holds
				// the sled in the giver's slot and turns the camera to quest mode.
				Assert.False(player.isUserInputEnabled || GameUi().isUserInputEnabled);
				Assert.Equal(50, player.rigidbody.drag);
				Assert.Equal("PlayerSledHolderSlot", sled.parent.name);
				Assert.Equal(MasterCamera.CameraRotation.Quest, GameManager.GetMasterCamera().cameraRotationMode);
				int coins = CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS);

				// Turning in takes the coins, potions and trinkets, while skills are only checked,
				// so jump stays 3; the rewards add 3 slick potions and 5 boost, and the quest
				// becomes 5.
				s.Do("click btnTurnInQuest");
				Assert.Equal(5, Utils.GetCurrentQuestNumber());
				Assert.Equal(coins - 1000, CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS));
				Assert.Equal(0, Utils.GetPotionCount(Utils.PotionNames.FROSTPOTION));
				Assert.Equal(0, Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX));
				Assert.Equal(3, Utils.GetSkillsAmount(Utils.SkillsNames.JUMP));
				Assert.Equal(3, Utils.GetPotionCount(Utils.PotionNames.SLICKPOTION));
				Assert.Equal(5, Utils.GetSkillsAmount(Utils.SkillsNames.BOOST));
				Assert.Equal("Quest Complete!", s.Label("lblDialogTitle"));
				Assert.Equal("Rewarded: Receive: Potions: 3 Slick Potions. Get Skills: 5 Boost. ", s.Label("lblDialogDescription"));
				Assert.False(s.Active("btnTurnInQuest"));

				// Exit returns the sled to VehiclesParent, restores input and camera, puts the HUD
				// back at zero, and the ride picks up to over 5 within two seconds.
				s.Do("click btnExit");
				Assert.False(s.Active("pnlQuestDialogBox"));
				Assert.Equal("VehiclesParent", sled.parent.name);
				Assert.True(player.isUserInputEnabled && GameUi().isUserInputEnabled);
				Assert.NotEqual(MasterCamera.CameraRotation.Quest, GameManager.GetMasterCamera().cameraRotationMode);
				Assert.Equal(Vector3.zero, s.Find("pnlHud").transform.localPosition);
				s.Do("wait 2");
				Assert.True(player.curVel > 5);
				Assert.Empty(EngineHost.Errors);
			}
		}

		static InGameUIHandler GameUi() { return GameManager.GetGameUI(); }

		[Fact]
		public void AQuestWithoutItsConditionsCannotBeTurnedIn() {
			// Quest 1 with none of its items: the button reads Keep Looking and a click on it is
			// refused.
			using (Session s = Meet("", () => Utils.AddToCurrentQuest(1))) {
				Assert.Equal("Keep Looking", s.Label("lblBtnTurnIn"));
				s.Do("click btnTurnInQuest");
				Assert.Contains("? button btnTurnInQuest is disabled", s.Log);
				int coins = CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS);
				// Sending the click message straight to the giver goes past the disabled button;
				// it only changes the label to No Items and moves no quest, coins or skills.
				EngineHost.SendMessage(Giver, "OnClick_TurnInQuest", null);
				Assert.Equal("No Items", s.Label("lblBtnTurnIn"));
				Assert.Equal(1, Utils.GetCurrentQuestNumber());
				Assert.Equal(coins, CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS));
				Assert.Equal(0, Utils.GetSkillsAmount(Utils.SkillsNames.MAGNET));
			}
		}

		[Fact]
		public void TheLiteBuildOffersTheUpgradeFromTheThirdQuest() {
			// Quest 2's stools are held, yet the lite build hides turn in, and the upgrade button
			// leaves the quest and stools as they were.
			using (Session s = Meet("--lite", () => {
				Utils.AddToCurrentQuest(2);
				Utils.AddTrinketToCollection(Utils.COLLECTIBLEITEMNAMES.SMELLYSTOOL, 3);
			})) {
				Assert.Equal("Stool Collector", s.Label("lblDialogTitle"));
				Assert.False(s.Active("btnTurnInQuest"));
				s.Do("click btnUpgradeLiteVersionFromQuests");
				Assert.Equal(2, Utils.GetCurrentQuestNumber());
				Assert.Equal(3, Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.SMELLYSTOOL));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void TheLogListsTheQuestsUpToTheCurrentOneMarkingThoseDone() {
			using (Session s = Session.Ride("", () => Utils.AddToCurrentQuest(2))) {
				s.Do("click btnDisplayQuestsLog");
				Assert.True(s.Active("pnlQuestsLog"));
				Assert.True(Utils.FindTransform(s.Find("Quest01").transform, "pnlIsComplete").gameObject.activeSelf);
				Assert.False(Utils.FindTransform(s.Find("Quest02").transform, "pnlIsComplete").gameObject.activeSelf);
				Assert.False(s.Active("Quest03"));
				// Show lists the visible labels as name: text lines, so titles and Completed
				// labels are counted by their text.
				string[] shown = s.Show();
				Assert.Equal(3, Array.FindAll(shown, l => l.StartsWith("lblQuestTitle: ")).Length);
				Assert.Equal(2, Array.FindAll(shown, l => l == "lblQuestComplete: Completed").Length);
				Assert.Contains("lblQuestTitle: Stool Collector", shown);
				Assert.Contains("lblQuestCondition: Requires: Trinkets: 3 Smelly Stools. ", shown);
				Assert.Contains("lblQuestReward: Receive: Trinkets: 1 Golden Bowl. Potions: 2 Antigravity Potions. ", shown);
			}
		}

		[Fact]
		public void AfterTheLastQuestTheLogListsThemAllCompleted() {
			// With the current quest at 6, all six quests are listed and each is marked Completed.
			using (Session s = Session.Ride("", () => Utils.AddToCurrentQuest(6))) {
				s.Do("click btnDisplayQuestsLog");
				string[] shown = s.Show();
				Assert.Equal(6, Array.FindAll(shown, l => l.StartsWith("lblQuestTitle: ")).Length);
				Assert.Equal(6, Array.FindAll(shown, l => l == "lblQuestComplete: Completed").Length);
				Assert.Empty(EngineHost.Errors);
			}
		}
	}
}

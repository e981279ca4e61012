/*
 * Covers the screens before the ride: the splash, the main menu and its panels, a second menu
 * layout, the advert scene, loading tips, the merchant start-up and the per-player save rules in
 * Utils. Each test starts a fresh Session, optionally with options such as a platform, lite mode
 * or merchant, and drives it with click, key, wait, tilt and quit steps. Checks read labels,
 * active objects, the loaded level name, the log, and EngineHost flags such as QuitRequested.
 * Restart keeps the saved data, so the profile test can check what survives a quit.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests {
	public class SplashTests {
		[Fact]
		public void ContinueAppearsThenOpensTheMenu() {
			using (Session s = new Session()) {
				// The splash offers only the continue button, which loads the Menu level.
				Assert.Equal(new[] { "btnContinue" }, s.Buttons());
				s.Do("click btnContinue");
				Assert.Equal("Menu", Application.loadedLevelName);
				Assert.Contains("btnPlay", s.Buttons());
			}
		}
	}

	public class MainMenuTests {
		static Session Menu(Options options = null) {
			return new Session(options).Do("click btnContinue");
		}

		[Fact]
		public void TipsAreDrawnFromAllEight() {
			using (Session s = Menu()) {
				HashSet<string> tips = new HashSet<string>();
				// Reloads the menu 300 times so each of the eight tips has ample chances to
				// appear.
				for (int i = 0; i < 300; i++) {
					EngineHost.LoadLevel("Menu");
					tips.Add(s.Label("lblLoading"));
				}
				Assert.Equal(8, tips.Count);
				Assert.All(tips, t => Assert.StartsWith("TIP: ", t));
				Assert.Contains("TIP: Big changes in speed, will hurt you", tips);
			}
		}

		[Fact]
		public void NewSlotGetsANameAndLoadsTheAdvertAfterFiveSeconds() {
			using (Session s = Menu()) {
				s.Do("click btnPlay");
				// All six slots read New in a fresh session.
				Assert.All(Enumerable.Range(1, 6), i => Assert.Equal("New", s.Label("lblPlaySlot" + i)));
				// Slots are numbered from 1 and player IDs from 0, so slot 3 becomes player 2 and
				// gets a generated name.
				s.Do("click btnResume3");
				string name = Utils.GetPlayerName(2);
				Assert.NotEqual(string.Empty, name);
				Assert.True(Utils.GetSlotUsedStatus(3));
				Assert.Equal(2, Utils.GetCurrentPlayerID());
				Assert.False(s.Active("pnlMenuPlay") || s.Active("pnlMenuMain") || s.Active("bg") || s.Active("logo"));
				// At 4.9 seconds the menu is still loaded; 0.2 seconds later, past the five second
				// delay, the advert scene is.
				s.Do("wait 4.9");
				Assert.Equal("Menu", Application.loadedLevelName);
				s.Do("wait 0.2");
				Assert.Equal("AdDungeonLurk", Application.loadedLevelName);
			}
		}

		[Fact]
		public void ProfilesSurviveARestartAndDeletingClearsTheSlot() {
			using (Session s = Menu()) {
				// Quitting and restarting keeps the saved profile, so slot 1 offers to delete it
				// by name.
				s.Do("click btnPlay", "click btnResume1", "quit");
				string name = Utils.GetPlayerName(0);
				using (Session again = s.Restart()) {
					again.Do("click btnContinue", "click btnManageProfiles");
					Assert.Equal("Delete " + name, again.Label("lblClearSlot1"));
					Assert.Equal("Empty", again.Label("lblClearSlot2"));
					// Clearing the slot empties its label, returns the play slot to New and blanks
					// the stored name.
					again.Do("click btnClearData1");
					Assert.Equal("Empty", again.Label("lblClearSlot1"));
					again.Do("click btnBack", "click btnPlay");
					Assert.Equal("New", again.Label("lblPlaySlot1"));
					Assert.Equal(string.Empty, Utils.GetPlayerName(0));
				}
			}
		}

		[Fact]
		public void CalibrateShowsAndStoresTheTilt() {
			using (Session s = Menu()) {
				s.Do("click btnCalibrate");
				Assert.Equal("X:0.0, Y:0.0, Z:0.0", s.Label("lblCurrentCalibration"));
				// The label rounds to one decimal (0.12 to 0.1, -0.97 to -1.0, 0.05 to 0.1), while
				// Utils keeps the full tilt.
				s.Do("tilt 0.12 -0.97 0.05", "click btnCalibrateNow");
				Assert.Equal("X:0.1, Y:-1.0, Z:0.1", s.Label("lblCurrentCalibration"));
				Assert.Equal(new Vector3(0.12f, -0.97f, 0.05f), Utils.GetGameCalibration());
			}
		}

		[Fact]
		public void CreditsOpenAndClose() {
			using (Session s = Menu()) {
				s.Do("click btnCredits");
				Assert.True(s.Active("textureTestBuild"));
				s.Do("click btnCreditsClose");
				Assert.False(s.Active("textureTestBuild") || s.Active("btnCreditsClose"));
			}
		}

		[Fact]
		public void BackAndEscapeWalkBackThenQuit() {
			using (Session s = Menu()) {
				// Escape from the play panel returns to the main panel, and from the main panel it
				// asks to quit.
				s.Do("click btnPlay", "key escape");
				Assert.True(s.Active("pnlMenuMain"));
				s.Do("click btnCalibrate", "click btnBack");
				Assert.True(s.Active("pnlMenuMain"));
				Assert.False(EngineHost.QuitRequested);
				s.Do("key escape");
				Assert.True(EngineHost.QuitRequested);
			}
		}

		[Fact]
		public void ExitQuits() {
			using (Session s = Menu()) {
				s.Do("click btnExit");
				Assert.True(EngineHost.QuitRequested);
			}
		}
	}

	public class OtherMenuLayoutTests {
		[Fact]
		public void PlayBackAndQuitAfterTheClip() {
			using (Session s = new Session().Do("click btnContinue")) {
				s.Do("click btnPressPlay");
				Assert.True(s.Active("pnlNewOrLoad"));
				Assert.False(s.Active("pnlPlay"));
				s.Do("click btnPressBack");
				Assert.True(s.Active("pnlPlay"));
				s.Do("click btnPressBack");
				Assert.True(s.Active("pnlQuit"));
				Assert.False(s.Active("pnlBack") || s.Active("pnlPlay"));
				// Quit plays a clip and requests quitting only after the clip's length has passed,
				// not after one second.
				s.Do("click btnPressQuit");
				AudioSource audio = s.Find("MainMenu_Quit").GetComponent<AudioSource>();
				Assert.True(audio.isPlaying);
				s.Do("wait 1");
				Assert.False(EngineHost.QuitRequested);
				s.Do("wait " + audio.clip.length);
				Assert.True(EngineHost.QuitRequested);
			}
		}
	}

	public class AdvertTests {
		/// <summary>
		/// Stops in the advert scene, after the 5.1 second wait and before its close button.
		/// </summary>
		static Session Advert(string options = "") {
			Session s = new Session(Session.With(options));
			s.Do("click btnContinue", "click btnPlay", "click btnResume1", "wait 5.1");
			return s;
		}

		static KONAdvertSystem Ads { get { return GameObject.Find("AdvertSystem").GetComponent<KONAdvertSystem>(); } }

		[Fact]
		public void OneMatchingAdvertShowsAndItsButtonsOpenTheirLinks() {
			using (Session s = Advert()) {
				// With default options exactly one advert group is shown, and on desktop the
				// keyboard help replaces the tilt help.
				AdGrouping shown = Ads.aGroup;
				Assert.Equal(Utils.MERCHANT.DOWNHILLOMG, shown.merchant);
				Assert.Equal(Utils.KONPlatformBasic.NATIVE_APP, shown.platform);
				Assert.False(shown.isDemo);
				Assert.Equal(1, Ads.aGroups.Select(g => g.advert).Distinct().Count(a => a.activeSelf));
				Assert.False(s.Active("lblTiltHelp"));
				Assert.True(s.Active("lblKeyboardHelp"));
				BtnToURL link = shown.btnsToURLs[0];
				s.Do("click " + link.btn.name);
				// Link buttons log a [url] line with the address GetAdURL builds, so the log's
				// last line shows what opened.
				Assert.Equal("[url] " + KONAdvertSystem.GetAdURL(link.url), s.Log.Last());
			}
		}

		[Fact]
		public void LiteMobileKindleShowsTheUpgrade() {
			// Lite mode with the merchant option on Android shows the full-upgrade advert and
			// hides the keyboard help.
			using (Session s = Advert("--lite --merchant AMAZONKINDLE --platform Android")) {
				Assert.True(s.Active("adDomgFull"));
				Assert.False(s.Active("lblKeyboardHelp"));
				s.Do("click btnDomgFull_UpgradeNow");
				Assert.Equal("[url] " + KONAdvertSystem.GetAdURL(KONAdvertSystem.AdvertURLS.DOMG_LITE2FULL_FROMAMAZONKINDLE), s.Log.Last());
			}
		}

		[Fact]
		public void CloseHidesTheAdvertsAndLoadsTheGame() {
			using (Session s = Advert()) {
				s.Do("click btnClose");
				Assert.Equal("Game", Application.loadedLevelName);
				// Loading the game must write no line starting with [error].
				Assert.DoesNotContain(EngineHost.Output, l => l.StartsWith("[error]"));
			}
		}
	}

	public class TipsTests {
		[Fact]
		public void LoadingPanelShowsATipWithoutWebExtrasOnDesktop() {
			using (Session s = new Session().Do("click btnContinue", "click btnPlay", "click btnResume1", "wait 5.1")) {
				Assert.NotEqual(string.Empty, s.Label("lblQuote"));
				// On desktop the loading panel shows a tip but not the next-tip button or the web
				// player text.
				Assert.False(s.Active("btnNextTip") || s.Active("lblWebPlayerExperience"));
			}
		}

		[Fact]
		public void WebPlayerShowsTheNextTipButton() {
			using (Session s = new Session(Session.With("--platform WindowsWebPlayer"))) {
				s.Do("click btnContinue", "click btnPlay", "click btnResume1", "wait 5.1");
				Assert.True(s.Active("lblWebPlayerExperience"));
				HashSet<string> tips = new HashSet<string>();
				// Forty clicks of the next-tip button should give more than five distinct tips,
				// one of which mentions Linux.
				for (int i = 0; i < 40; i++) {
					s.Do("click btnNextTip");
					tips.Add(s.Label("lblQuote"));
				}
				Assert.True(tips.Count > 5);
				Assert.Contains(tips, t => t.Contains("Linux"));
			}
		}

		[Fact]
		public void GameTipsAndGameUITextGiveTheirLines() {
			using (new Session()) {
				GameObject go = new GameObject("tips");
				GameTips tips = go.AddComponent<GameTips>();
				tips.tips = new string[0];
				// An empty tips array gives an empty string rather than failing.
				Assert.Equal(string.Empty, tips.GetRandomGameTip());
				tips.tips = new[] { "a", "b" };
				Assert.Contains(tips.GetRandomGameTip(), tips.tips);
				GameUIText text = go.AddComponent<GameUIText>();
				text.emptyChestMessages = new[] { "empty" };
				text.itemPostfixMessages = new[] { "!" };
				Assert.Equal("empty", text.GetEmptyChestMessage());
				Assert.Equal("!", text.GetItemPostFixMessage());
			}
		}
	}

	public class AmazonTests {
		[Fact]
		public void KindleStartsTheGameServicesAndTheMenuStillWorks() {
			using (Session s = new Session(Session.With("--merchant AMAZONKINDLE"))) {
				s.Do("click btnContinue");
				// With the merchant option the game services report not ready, yet play slots
				// still load.
				Assert.Contains("[log] Amazon Service is not ready", s.Log);
				s.Do("click btnPlay");
				Assert.Equal("New", s.Label("lblPlaySlot1"));
			}
		}
	}

	public class UtilsRulesTests {
		[Fact]
		public void SlotsAndPlayersAreKeptApartPerPlayer() {
			// Slot flags are indexed apart from player IDs: slot 5 is player 4's slot, as slot 3
			// is player 2's above.
			using (new Session()) {
				Assert.Equal(string.Empty, Utils.GetPlayerName(4));
				Assert.Equal(Vector3.zero, Utils.GetGameCalibration());
				Utils.SetSlotUsedStatus(5, true);
				Utils.SetPlayerName("Abe", 4);
				Utils.SetCurrentPlayerID(4);
				Utils.Calibrate(new Vector3(1, 2, 3));
				Utils.AddToPlayerStat(Utils.PSTATS.DEATHS, 2);
				// Calibration and stats belong to the current player, so switching to player 3
				// shows the defaults.
				Utils.SetCurrentPlayerID(3);
				Assert.Equal(Vector3.zero, Utils.GetGameCalibration());
				Assert.Equal(0, Utils.GetPlayerStat(Utils.PSTATS.DEATHS));
				Assert.False(Utils.GetSlotUsedStatus(4));
				// Deleting player 4 clears its name, calibration and stats, but the used flag of
				// slot 5 stays set.
				Utils.DeletePlayer(4);
				Utils.SetCurrentPlayerID(4);
				Assert.Equal(string.Empty, Utils.GetPlayerName(4));
				Assert.Equal(Vector3.zero, Utils.GetGameCalibration());
				Assert.Equal(0, Utils.GetPlayerStat(Utils.PSTATS.DEATHS));
				Assert.True(Utils.GetSlotUsedStatus(5));
			}
		}
	}
}

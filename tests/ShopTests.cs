/*
 * Drives the game from the splash screen into slot 1's ride and its shop, then checks what buying
 * potions, skills and sleds does to coins, trinkets, labels and the ride once the shop closes.
 * Shop builds each session: menu clicks, then the arrange callback, then a wait past the advert
 * delay, the advert's close button and finally the step that opens the shop. Give, Coins and
 * Player read or seed the same stores the shop charges and reads, so seeding must happen before
 * the shop panel opens. ShopRulesTests calls GuiShop's price methods directly and checks that
 * purchases the player cannot pay for are refused.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class ShopTests {
		// A ride of the player in slot 1 with the shop open; arrange runs once the player is chosen.
		static Session Shop(string options = "", Action arrange = null, string open = "key i") {
			// btnResume1 picks the slot, so anything arrange writes lands in that slot's save
			// before the game scene loads.
			Session s = new Session(Session.With(options)).Do("click btnContinue", "click btnPlay", "click btnResume1");
			if (arrange != null) arrange();
			// Waiting 5.1 seconds outlasts the five second delay before the advert scene, whose
			// btnClose loads the game scene; only then can the open step reach the shop.
			return s.Do("wait 5.1", "click btnClose", open);
		}

		static int Coins { get { return CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS); } }

		/// <summary>
		/// With the defaults it still calls AddTrinketToCollection, adding zero of the enum's zero
		/// value, so a coin-only call is harmless.
		/// </summary>
		static void Give(int coins, Utils.COLLECTIBLEITEMNAMES trinket = 0, int trinkets = 0) {
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, coins);
			Utils.AddTrinketToCollection(trinket, trinkets);
		}

		static PlayerMovement Player { get { return GameManager.GetPlayerMovement(); } }

		[Fact]
		public void PotionsShowTheirPriceAndBuyingTakesCoinsAndTrinkets() {
			// 1250 coins is exactly 250 for a health potion plus 1000 for a frost potion, and the
			// one snowman pays the frost potion's trinket part, so both buys leave 0 coins and no
			// snowman.
			using (Session s = Shop("", () => Give(1250, Utils.COLLECTIBLEITEMNAMES.SNOWMAN, 1))) {
				// Opening the shop pauses the game; the store test checks that closing it
				// unpauses.
				Assert.True(GameManager.GetPauseHandler().IsGamePaused());
				Assert.Equal("250", s.Label("lblCostPotionHealth"));
				Assert.Equal("1000 + 1 Snowman", s.Label("lblCostPotionFrost"));
				s.Do("click btnBuyPotionHealth", "click btnBuyPotionFrost");
				Assert.Equal("1", s.Label("lblCountPotionHealth"));
				Assert.Equal("1", s.Label("lblCountPotionFrost"));
				Assert.Equal("0", s.Label("lblCoinAmount"));
				Assert.Equal(0, Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.SNOWMAN));
				// With 0 coins left this click is refused, so the health potion count stays at 1.
				s.Do("click btnBuyPotionHealth");
				Assert.Equal(1, Utils.GetPotionCount(Utils.PotionNames.HEALTHPOTION));
				s.Do("click btnClose");
				// Closing the shop carries the bought health potion into quick slot 1.
				Assert.Equal("1", s.Label("lblQuickSlotCount1"));
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void SkillsRaiseTheRideAndAFullSkillCannotBeBought() {
			// The start screen is set to the skills page so the shop opens there by itself, and
			// the open step is only a short wait.
			using (Session s = Shop("", () => {
				Give(100000);
				Utils.SetSkillAmount(Utils.SkillsNames.GRAVITY, 1);
				// At 19 one buy makes airbrakes full, which the shop stores as an amount of 1;
				// each level adds 0.05, as the coin boost's 0.05 after one buy shows.
				Utils.SetSkillAmount(Utils.SkillsNames.AIRBRAKES, 19);
				Utils.SetStartScreenToDisplay(Utils.StartScreenToDisplay.SHOPSKILLS);
			}, "wait 0.1")) {
				SkillsHandler skills = GameManager.GetSkillsHandler();
				Assert.True(s.Active("pnlSkills"));
				Assert.Equal(skills.GetCurrentSkillAmount(Utils.SkillsNames.JUMP), s.Find("sliderJump").GetComponent<UISlider>().value);
				Assert.Equal("325", s.Label("lblBounce_Cost"));
				float torque = Player.GetEngineTorque(), gravity = Physics.gravity.y, magnet = Player.GetMagnetRadius(false);
				float jump = skills.GetCurrentSkillAmount(Utils.SkillsNames.JUMP), hp = GameManager.GetOrkHPBarHandler().GetMaxHealth();
				s.Do("click btnBuyBoost", "click btnBuyBounce", "click btnBuyMagnet", "click btnBuyJump", "click btnBuyAirBrakes", "click btnBuyCoinBoost", "click btnBuyHealth");
				// Prices follow the rules test: boost 100 and health 50 are the speed and health
				// perma upgrade values at level 0, bounce is gravity at level 1 (1300 / 4 = 325),
				// magnet and coin boost are level 0 (1000 / 4 = 250), airbrakes is level 19 (99999
				// / 4 = 24999), and jump is priced from its current amount.
				Assert.Equal(100000 - 100 - 325 - 250 - GameManager.GetGameUI().pnlShop.GetComponent<GuiShop>().GetSkillPointCost(jump, Utils.SkillsNames.JUMP) - 24999 - 250 - 50, Coins);
				Assert.Equal("Full", s.Label("lblAirBrakes_Cost"));
				s.Do("click btnBuyAirBrakes");
				Assert.Equal(1f, skills.GetCurrentSkillAmount(Utils.SkillsNames.AIRBRAKES));
				Assert.Equal(0.05f, skills.GetCurrentSkillAmount(Utils.SkillsNames.COINBOOST));
				s.Do("click btnClose");
				// After closing, each bought skill shows on the ride: one more unit of torque,
				// stronger downward gravity, a wider magnet, 0.05 more jump and one more max
				// health.
				Assert.Equal(torque + 1, Player.GetEngineTorque());
				Assert.True(Physics.gravity.y < gravity);
				Assert.True(Player.GetMagnetRadius(false) > magnet);
				// The jump amount is compared to three decimals because it is a float sum.
				Assert.Equal(jump + 0.05f, skills.GetCurrentSkillAmount(Utils.SkillsNames.JUMP), 3);
				Assert.Equal(hp + 1, GameManager.GetOrkHPBarHandler().GetMaxHealth());
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void BuyingASledEquipsItAndClosingPutsItUnderThePlayer() {
			// 7000 coins and two happy rocks pay the 5000 + 2 price of the sled, leaving 2000
			// coins and no rocks.
			using (Session s = Shop("", () => Give(7000, Utils.COLLECTIBLEITEMNAMES.HAPPYROCK, 2))) {
				s.Do("click btnVehicles");
				Assert.Equal("5000 + 2 Happy Rocks", s.Label("lblCostHammerHeadSled"));
				s.Do("click btnBuyHammerHeadSled");
				Assert.Equal(2000, Coins);
				Assert.Equal(0, Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.HAPPYROCK));
				Assert.Equal("Riding", s.Label("lblBtnStatusHammerHeadSled"));
				// Equipping the base sled makes the owned sled's button read Use; buying it again
				// only re-equips it and charges nothing.
				s.Do("click btnStatusBaseSled");
				Assert.Equal("Use", s.Label("lblBtnStatusHammerHeadSled"));
				s.Do("click btnBuyHammerHeadSled");
				Assert.Equal(2000, Coins);
				Assert.Equal(Utils.VehicleNames.HAMMERHEADSLED, Utils.GetEquippedVehicleName());
				// Closing swaps the sled model under the player, unpauses the game, and the ride
				// moves forward in z over the next second.
				s.Do("click btnClose");
				Assert.Same(GameManager.GetVehiclesHandler().GetVehicle(Utils.VehicleNames.HAMMERHEADSLED), Player.equippedVehicle);
				Assert.True(s.Active("Sled_HAMMERHEADSLED"));
				Assert.False(s.Active("Sled_BASESLED"));
				Assert.False(GameManager.GetPauseHandler().IsGamePaused());
				float z = Player.transform.position.z;
				s.Do("wait 1");
				Assert.True(Player.transform.position.z > z);
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void HelpShowsItsTexts() {
			using (Session s = Shop()) {
				// Each help panel starts hidden, its show button fills the label from Utils, and
				// its hide button closes it before the next one opens.
				Assert.False(s.Active("pnlHelpTrinkets") || s.Active("pnlHelpPotionFrost"));
				s.Do("click btnShowHelpTrinketsSnowman");
				Assert.Equal(Utils.GetBuffDescription(Utils.BuffNames.SNOWMAN), s.Label("lblHelpTrinkets"));
				s.Do("click btnHideHelpTrinkets", "click btnShowHelpPotionFrost");
				Assert.False(s.Active("pnlHelpTrinkets"));
				Assert.Equal(Utils.GetPotionHelp(Utils.PotionNames.FROSTPOTION), s.Label("lblHelpPotionFrost"));
				s.Do("click btnHideHelpPotionFrost", "click btnSkills", "click btnHelpJump");
				Assert.False(s.Active("pnlHelpPotionFrost"));
				Assert.Equal(Utils.GetSkillItemDescription(Utils.SkillsNames.JUMP), s.Label("lblShopHelp"));
			}
		}

		[Fact]
		public void TheStoreSellsPotionsForCoinsAndItsPacksAddCoins() {
			// Here the shop is entered through btnStore rather than the i key.
			using (Session s = Shop("", () => Give(4000), "click btnStore")) {
				Assert.True(GameManager.GetPauseHandler().IsGamePaused());
				Assert.Equal("4000 Coins to Spend", s.Label("lblCoinCount"));
				// Slots 1 and 2 sell potion packs for coins; the second Slot2 click still leaves
				// the health potions at 10.
				s.Do("click btnBuySlot1", "click btnBuySlot2", "click btnBuySlot2");
				Assert.Equal("10", s.Label("lblHave_Slot1Count"));
				Assert.Equal("10", s.Label("lblHave_Slot2Count"));
				Assert.Equal(10, Utils.GetPotionCount(Utils.PotionNames.SPEEDPOTION));
				Assert.Equal(10, Utils.GetPotionCount(Utils.PotionNames.HEALTHPOTION));
				// Slots 3 and 4 are coin packs, and coins end at 7 after all four purchases.
				s.Do("click btnBuySlot3", "click btnBuySlot4");
				Assert.Equal("7 Coins to Spend", s.Label("lblCoinCount"));
				s.Do("click btnCloseStore");
				Assert.False(s.Active("pnlStore") || GameManager.GetPauseHandler().IsGamePaused());
				Assert.Empty(EngineHost.Errors);
			}
		}

		[Fact]
		public void LiteLimitsShowTheUpgradeAndTakeNothing() {
			// In lite mode some goods open an upgrade panel instead of being sold; the seeded
			// skill levels sit at the lite limits.
			using (Session s = Shop("--lite", () => {
				Give(100000);
				Utils.SetSkillAmount(Utils.SkillsNames.HEALTH, 25);
				Utils.SetSkillAmount(Utils.SkillsNames.BOOST, 25);
				Utils.SetSkillAmount(Utils.SkillsNames.JUMP, 5);
			})) {
				s.Do("click btnBuyPotionFrost");
				Assert.Equal("Get your Frost Potion Now!", s.Label("lblUpgradeTitle"));
				Assert.True(s.Active("advertPOTIONS"));
				s.Do("click btnCloseUpgrade", "click btnBuyPotionSpeed", "click btnSkills", "click btnBuyMagnet");
				Assert.False(s.Active("pnlUpgrade"));
				int coins = Coins;
				// Health and boost at 25 and jump at 5 are each refused with the skills advert and
				// a title naming 25.
				foreach (string skill in new[] { "Health", "Boost", "Jump" }) {
					s.Do("click btnBuy" + skill);
					Assert.True(s.Active("advertSKILLS"));
					Assert.Contains("25", s.Label("lblUpgradeTitle"));
				}
				s.Do("click btnVehicles", "click btnBuyHammerHeadSled");
				Assert.Equal("Get More Sleds!", s.Label("lblUpgradeTitle"));
				// Coins were read after the speed potion and magnet were bought, so equality shows
				// the refused purchases took nothing.
				Assert.Equal(coins, Coins);
				Assert.False(Utils.IsVehicleOwned(Utils.VehicleNames.HAMMERHEADSLED));
				// The base sled Mark II, the speed potion and the magnet stay buyable in lite
				// mode.
				s.Do("click btnBuyBaseSledMarkII", "click btnClose");
				Assert.Equal(1, Utils.GetPotionCount(Utils.PotionNames.SPEEDPOTION));
				Assert.Equal(0.05f, GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.MAGNET));
				Assert.True(Utils.IsVehicleOwned(Utils.VehicleNames.BASESLEDMARKII));
				// In lite mode AddToTorque leaves a torque of 124 unchanged.
				Player.engineTorque = 124;
				Player.AddToTorque();
				Assert.Equal(124, Player.GetEngineTorque());
				s.Do("click btnDemoBoxSpeedBoost");
				Assert.Equal("100 Speed Boost Limit", s.Label("lblUpgradeTitle"));
				Assert.True(GameManager.IsDemo());
				Assert.Empty(EngineHost.Errors);
			}
		}
	}

	public class ShopRulesTests {
		[Fact]
		public void SkillPricesFollowTheTiersAndAFullSkillIsFree() {
			// Builds the game scene with no shop open, since GuiShop's price methods are called
			// directly.
			using (Session s = new Session().Do("click btnContinue", "click btnPlay", "click btnResume1", "wait 5.1", "click btnClose")) {
				GuiShop shop = GameManager.GetGameUI().pnlShop.GetComponent<GuiShop>();
				// Entry n is the base price at magnet level n; the shop charges a truncated
				// quarter, so level 1 costs 1300 / 4 = 325 and level 20, the full level, costs 0.
				int[] table = { 1000, 1300, 1700, 2200, 2900, 3800, 5000, 6500, 8500, 11000, 14300, 18600, 24000, 31200, 40500, 48600, 58000, 69696, 82800, 99999, 0 };
				for (int level = 0; level <= 20; level++) {
					Utils.SetSkillAmount(Utils.SkillsNames.MAGNET, level);
					float amount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.MAGNET);
					Assert.Equal((int)(table[level] / 4f), shop.GetSkillPointCost(amount, Utils.SkillsNames.MAGNET));
				}
				// Levels 0 and 1 both price at 100 and level 7 at 700; the health values run 50
				// per level with the same price at 0 and 1.
				Assert.Equal(new[] { 100, 100, 700 }, new[] { 0, 1, 7 }.Select(shop.GetPermaUpgradeValueSpeedBoost));
				Assert.Equal(new[] { 50, 50, 500 }, new[] { 0, 1, 10 }.Select(shop.GetPermaUpgradeValueHealthBoost));
			}
		}

		[Fact]
		public void TooFewCoinsOrTrinketsBuysNothing() {
			// Seeding happens before the wait so the shop opens with 999 coins, one of each
			// trinket and health at 30.
			using (Session s = new Session().Do("click btnContinue", "click btnPlay", "click btnResume1")) {
				CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, 999);
				Utils.AddTrinketToCollection(Utils.COLLECTIBLEITEMNAMES.SNOWMAN, 1);
				Utils.AddTrinketToCollection(Utils.COLLECTIBLEITEMNAMES.HAPPYROCK, 1);
				Utils.SetSkillAmount(Utils.SkillsNames.HEALTH, 30);
				// 999 coins is one short of the frost potion's 1000, so none of these purchases
				// should go through.
				s.Do("wait 5.1", "click btnClose", "key i", "click btnBuyPotionFrost", "click btnBuyPotionStink", "click btnSkills", "click btnBuyHealth");
				Assert.Equal(0, Utils.GetPotionCount(Utils.PotionNames.FROSTPOTION) + Utils.GetPotionCount(Utils.PotionNames.STINKPOTION));
				Assert.Equal(30, Utils.GetSkillsAmount(Utils.SkillsNames.HEALTH));
				// 10999 coins would cover the sled's 5000, but one happy rock is short of the two
				// it needs.
				CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, 10000);
				s.Do("click btnVehicles", "click btnBuyHammerHeadSled");
				Assert.False(Utils.IsVehicleOwned(Utils.VehicleNames.HAMMERHEADSLED));
				Assert.Equal(10999, CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS));
				// The product is 1 only when both trinket counts are still 1.
				Assert.Equal(1, Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.SNOWMAN) * Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.HAPPYROCK));
			}
		}

		[Fact]
		public void CoinPacksCreditNothingOnAndroid() {
			// On Android the coin packs add nothing, so the count stays at the fresh slot's 0.
			using (Session s = new Session(Session.With("--platform Android")).Do("click btnContinue", "click btnPlay", "click btnResume1", "wait 5.1", "click btnClose", "click btnStore")) {
				s.Do("click btnBuySlot3", "click btnBuySlot4");
				Assert.Equal("0 Coins to Spend", s.Label("lblCoinCount"));
			}
		}
	}
}

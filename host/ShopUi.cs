/*
 * Builds three NGUI panels of the game scene in code: the shop, the coin store and the lite
 * build's upgrade panel. BuildShop sets a few GuiShop fields by hand, then uses reflection to give
 * every public GameObject or UILabel field that is still empty a widget. Its parent is chosen by
 * the field's name, so the order of steps matters: anything set earlier is left alone. Buttons are
 * created with handler names as strings that must match methods on the shop or store objects.
 * GameUi, pnlHud and DemoHandler must already exist, since the code reaches them through GameUi.ui
 * and GameObject.Find.
 */
using System;
using System.Globalization;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The shop panel of the game scene, the coin store opened from the HUD, and the lite build's
	// upgrade panel.
	public static class ShopUi {
		/// <summary>
		/// Suffixes for the potion help fields and handlers, in PotionNames order; for example
		/// "Frost" builds pnlHelpPotionFrost, lblHelpPotionFrost, OnClick_HideHelpPotionFrost and
		/// OnClick_ShowHelpPotionFrost.
		/// </summary>
		static readonly string[] Potions = { "Health", "Speed", "AntiGravity", "Frost", "Slick", "Stink", "Yeti", "Rainball" };

		public static void Build() {
			BuildShop();
			BuildStore();
			BuildUpgrade();
		}

		// The shop panel, "Ngui_Shop", with its tabs (potions shown first); each field of GuiShop
		// gets its widget, each help label its closed help panel; the trinket counts are in the
		// trinkets panel.
		static void BuildShop() {
			GameUi.ui.pnlShop = B.Obj("Ngui_Shop", GameUi.Ngui, false);
			// The shop object is given audio before its GuiShop component is added.
			B.Audio(GameUi.ui.pnlShop, 60f);
			GuiShop shop = GameUi.ui.pnlShop.AddComponent<GuiShop>();
			shop.pnlPotions = B.Obj("pnlPotions", GameUi.ui.pnlShop);
			shop.pnlSkills = B.Obj("pnlSkills", GameUi.ui.pnlShop, false);
			shop.pnlVehicles = B.Obj("pnlVehicles", GameUi.ui.pnlShop, false);
			shop.pnlHelpTrinkets = B.Obj("pnlHelpTrinkets", GameUi.ui.pnlShop, false);
			shop.lblHelpTrinkets = B.Label("lblHelpTrinkets", shop.pnlHelpTrinkets);
			// Buttons creates one button on the first object for each handler name, calling that
			// handler on the second object; every shop handler is on pnlShop.
			B.Buttons(shop.pnlHelpTrinkets, GameUi.ui.pnlShop, "OnClick_HideHelpTrinkets");
			foreach (string potion in Potions) {
				GameObject help = B.Obj("pnlHelpPotion" + potion, shop.pnlPotions, false);
				// The help panel goes into the GuiShop field with the panel's own name, so GuiShop
				// must have a field for each entry of Potions.
				B.Set(shop, help.name, help);
				B.Set(shop, "lblHelpPotion" + potion, B.Label("lblHelpPotion" + potion, help));
				B.Buttons(help, GameUi.ui.pnlShop, "OnClick_HideHelpPotion" + potion);
				B.Buttons(shop.pnlPotions, GameUi.ui.pnlShop, "OnClick_ShowHelpPotion" + potion);
			}
			// Fields that are still empty get a widget by name. The order of the name tests sets
			// the parent: "Potion" wins over "Sled", and anything matching no rule lands in
			// pnlSkills. For example btnBuyMagnet goes to pnlSkills, and lblColSnowman, if such a
			// field exists, to the trinkets panel.
			foreach (System.Reflection.FieldInfo f in typeof(GuiShop).GetFields()) {
				// The null test runs on the UnityEngine.Object type, so it skips anything assigned
				// above; fields of other types are skipped too.
				if (f.GetValue(shop) as UnityEngine.Object != null || !(f.FieldType == typeof(GameObject) || f.FieldType == typeof(UILabel))) continue;
				string n = f.Name;
				GameObject parent = n.Contains("Potion") ? shop.pnlPotions : n.Contains("Sled") ? shop.pnlVehicles : n.StartsWith("lblCol") ? GameUi.ui.pnlTrinkets
					: n == "lblCoinAmount" || n == "lblShopHelp" || n.StartsWith("tp") ? GameUi.ui.pnlShop : shop.pnlSkills;
				f.SetValue(shop, f.FieldType == typeof(GameObject) ? (object)B.Widget(n, parent) : B.Label(n, parent));
			}
			// These seven buttons were made by the loop above, so this must run after it. Each
			// gets a message to OnClick_ plus its own name, for example OnClick_btnBuyMagnet,
			// except btnBuyAirBrakes, whose handler is OnClick_btnBuyAirBrake.
			foreach (string handler in new[] { "btnBuyHealth", "btnBuyBoost", "btnBuyAirBrakes", "btnBuyCoinBoost", "btnBuyMagnet", "btnBuyBounce", "btnBuyJump" }) {
				GameObject button = (GameObject)typeof(GuiShop).GetField(handler).GetValue(shop);
				UIButtonMessage message = button.AddComponent<UIButtonMessage>();
				message.target = GameUi.ui.pnlShop;
				message.functionName = handler == "btnBuyAirBrakes" ? "OnClick_btnBuyAirBrake" : "OnClick_" + handler;
			}
			B.Buttons(GameUi.ui.pnlShop, GameUi.ui.pnlShop, "OnClick_btnPotions", "OnClick_btnSkills", "OnClick_btnVehicles", "OnClick_btnClose",
				"OnClick_ShowHelpTrinketsLittlePot", "OnClick_ShowHelpTrinketsDirtyHoe", "OnClick_ShowHelpTrinketsGoldenBowl",
				"OnClick_ShowHelpTrinketsMiniBed", "OnClick_ShowHelpTrinketsOhBucket", "OnClick_ShowHelpTrinketsGreenBook", "OnClick_ShowHelpTrinketsSmokeyPot",
				"OnClick_ShowHelpTrinketsSmellyStool", "OnClick_ShowHelpTrinketsSnowman", "OnClick_ShowHelpTrinketsSaltySack",
				"OnClick_ShowHelpTrinketsHeartShapedBox", "OnClick_ShowHelpTrinketsHappyRock", "OnClick_ShowHelpTrinketsBeachBall",
				"OnClick_ShowHelpTrinketsSkinnyBobby", "OnClick_ShowHelpTrinketsCoyoteCrusher");
			B.Buttons(shop.pnlPotions, GameUi.ui.pnlShop, "OnClick_BuyPotionHealth", "OnClick_BuyPotionSpeed", "OnClick_BuyPotionAntiGravity",
				"OnClick_BuyPotionFrost", "OnClick_BuyPotionLeastResistance", "OnClick_BuyPotionStink", "OnClick_BuyPotionYeti", "OnClick_BuyPotionRainball");
			B.Buttons(shop.pnlSkills, GameUi.ui.pnlShop, "OnClick_HelpHealthUpgrade", "OnClick_HelpSpeedBoost", "OnClick_HelpAirBrakes", "OnClick_HelpCoinBoost",
				"OnClick_HelpGravity", "OnClick_HelpMagnet", "OnClick_HelpJump");
			B.Buttons(shop.pnlVehicles, GameUi.ui.pnlShop, "OnClick_btnStatusBaseSled", "OnClick_btnBuyBaseSledMarkII", "OnClick_btnBuyHammerHeadSled",
				"OnClick_btnBuyHammerHeadSledMarkII", "OnClick_btnBuySkeletonSled", "OnClick_btnBuyRocketSled", "OnClick_btnBuyRocketSledMarkII");
		}

		// The coin store "pnlStore", opened by the HUD's btnStore: boosters 1 (speed) and 2
		// (health) bought with coins, ten at a time, and the two coin packs.
		static void BuildStore() {
			// The store starts hidden; both booster slots sell 10 at a time and testCoins is set
			// to 0.
			GameObject panel = B.Obj("pnlStore", GameUi.Ngui, false);
			GuiStore store = panel.AddComponent<GuiStore>();
			store.guiInGame = GameUi.ui;
			store.testCoins = 0;
			store.qtySlot1 = 10;
			store.qtySlot2 = 10;
			store.lblCoinCount = B.Label("lblCoinCount", panel);
			store.items = new CoinStore_Item[4];
			// The four slots fill items[0..3] in order, so slot i is items[i - 1].
			for (int i = 1; i <= 4; i++) {
				GameObject slot = B.Obj("Slot" + i, panel);
				store.items[i - 1] = slot.AddComponent<CoinStore_Item>();
				// The price is read from GuiStore's slot{i}Cost field, which must be a float for
				// the unboxing cast to succeed.
				float cost = (float)typeof(GuiStore).GetField("slot" + i + "Cost").GetValue(store);
				// The coin packs, slots 3 and 4, show their price with "$"; the booster slots show
				// a bare number. The invariant culture keeps a point as the decimal mark on every
				// locale, so 1.5 is always written "1.5".
				B.Set(store, "lblNeed_Slot" + i + "Count", B.Label("lblNeed_Slot" + i + "Count", slot, (i <= 2 ? "" : "$") + cost.ToString(CultureInfo.InvariantCulture)));
				B.Button("btnBuySlot" + i, slot, panel, "OnClick_btnBuySlot" + i);
				// Only the two booster slots go on to get a count of what the player has and a use
				// button.
				if (i > 2) continue;
				B.Set(store, "lblHave_Slot" + i + "Count", B.Label("lblHave_Slot" + i + "Count", slot));
				B.Set(store, "btnUseSlot" + i, B.Widget("btnUseSlot" + i, slot));
			}
			B.Button("btnCloseStore", panel, panel, "OnClick_btnClose");
			// UIButtonActivate sets its target's active state to its state field when clicked;
			// left at the default, the HUD's store button shows the panel.
			B.Widget("btnStore", GameObject.Find("pnlHud")).AddComponent<UIButtonActivate>().target = panel;
		}

		// DemoHandler's upgrade panel: title, message, one advert a type, and its close button.
		static void BuildUpgrade() {
			DemoHandler demo = GameObject.Find("DemoHandler").GetComponent<DemoHandler>();
			demo.pnlUpgrade = B.Obj("pnlUpgrade", GameUi.Ngui, false);
			demo.lblTitle = B.Label("lblUpgradeTitle", demo.pnlUpgrade);
			demo.lblMessage = B.Label("lblUpgradeMessage", demo.pnlUpgrade);
			Array types = Enum.GetValues(typeof(DemoHandler.AdvertTypes));
			// The array is sized to the enum and indexed by each value's int, which assumes the
			// values run 0, 1, 2 and so on; the third value's advert lands in adverts[2].
			demo.adverts = new GameObject[types.Length];
			foreach (DemoHandler.AdvertTypes type in types) demo.adverts[(int)type] = B.Obj("advert" + type, demo.pnlUpgrade, false);
			UIButtonActivate close = B.Widget("btnCloseUpgrade", demo.pnlUpgrade).AddComponent<UIButtonActivate>();
			close.target = demo.pnlUpgrade;
			// State false makes this button hide the upgrade panel rather than show it.
			close.state = false;
		}
	}
}

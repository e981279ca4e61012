using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The shop panel of the game scene.
	public static class ShopUi {
		// The shop panel, "Ngui_Shop", with its tabs; each field of GuiShop gets its widget.
		public static void Build() {
			GameUi.ui.pnlShop = B.Obj("Ngui_Shop", GameUi.Ngui, false);
			B.Audio(GameUi.ui.pnlShop, 60f);
			GuiShop shop = GameUi.ui.pnlShop.AddComponent<GuiShop>();
			shop.pnlPotions = B.Obj("pnlPotions", GameUi.ui.pnlShop, false);
			shop.pnlSkills = B.Obj("pnlSkills", GameUi.ui.pnlShop, false);
			shop.pnlVehicles = B.Obj("pnlVehicles", GameUi.ui.pnlShop, false);
			foreach (System.Reflection.FieldInfo f in typeof(GuiShop).GetFields()) {
				if (f.GetValue(shop) != null && !(f.GetValue(shop) is UnityEngine.Object)) continue;
				string n = f.Name;
				GameObject parent = n.Contains("Potion") ? shop.pnlPotions : n.Contains("Sled") ? shop.pnlVehicles
					: n.StartsWith("lblCol") || n.Contains("Trinkets") || n == "lblCoinAmount" || n == "lblShopHelp" || n.StartsWith("tp") ? GameUi.ui.pnlShop : shop.pnlSkills;
				if (f.FieldType == typeof(GameObject) && f.GetValue(shop) as GameObject == null) f.SetValue(shop, B.Widget(n, parent));
				else if (f.FieldType == typeof(UILabel) && f.GetValue(shop) as UILabel == null) f.SetValue(shop, B.Label(n, parent));
			}
			foreach (string handler in new[] { "btnBuyHealth", "btnBuyBoost", "btnBuyAirBrakes", "btnBuyCoinBoost", "btnBuyMagnet", "btnBuyBounce", "btnBuyJump" }) {
				GameObject button = (GameObject)typeof(GuiShop).GetField(handler).GetValue(shop);
				UIButtonMessage message = button.AddComponent<UIButtonMessage>();
				message.target = GameUi.ui.pnlShop;
				message.functionName = handler == "btnBuyAirBrakes" ? "OnClick_btnBuyAirBrake" : "OnClick_" + handler;
			}
			B.Buttons(GameUi.ui.pnlShop, GameUi.ui.pnlShop, "OnClick_btnPotions", "OnClick_btnSkills", "OnClick_btnVehicles", "OnClick_btnClose",
				"OnClick_HideHelpTrinkets", "OnClick_ShowHelpTrinketsLittlePot", "OnClick_ShowHelpTrinketsDirtyHoe", "OnClick_ShowHelpTrinketsGoldenBowl",
				"OnClick_ShowHelpTrinketsMiniBed", "OnClick_ShowHelpTrinketsOhBucket", "OnClick_ShowHelpTrinketsGreenBook", "OnClick_ShowHelpTrinketsSmokeyPot",
				"OnClick_ShowHelpTrinketsSmellyStool", "OnClick_ShowHelpTrinketsSnowman", "OnClick_ShowHelpTrinketsSaltySack",
				"OnClick_ShowHelpTrinketsHeartShapedBox", "OnClick_ShowHelpTrinketsHappyRock", "OnClick_ShowHelpTrinketsBeachBall",
				"OnClick_ShowHelpTrinketsSkinnyBobby", "OnClick_ShowHelpTrinketsCoyoteCrusher");
			B.Buttons(shop.pnlPotions, GameUi.ui.pnlShop, "OnClick_BuyPotionHealth", "OnClick_BuyPotionSpeed", "OnClick_BuyPotionAntiGravity",
				"OnClick_BuyPotionFrost", "OnClick_BuyPotionLeastResistance", "OnClick_BuyPotionStink", "OnClick_BuyPotionYeti", "OnClick_BuyPotionRainball");
			foreach (string potion in new[] { "Health", "Speed", "AntiGravity", "Frost", "Slick", "Stink", "Yeti", "Rainball" }) {
				B.Buttons(shop.pnlPotions, GameUi.ui.pnlShop, "OnClick_ShowHelpPotion" + potion);
				B.Buttons((GameObject)typeof(GuiShop).GetField("pnlHelpPotion" + potion).GetValue(shop), GameUi.ui.pnlShop, "OnClick_HideHelpPotion" + potion);
			}
			B.Buttons(shop.pnlSkills, GameUi.ui.pnlShop, "OnClick_HelpHealthUpgrade", "OnClick_HelpSpeedBoost", "OnClick_HelpAirBrakes", "OnClick_HelpCoinBoost",
				"OnClick_HelpGravity", "OnClick_HelpMagnet", "OnClick_HelpJump");
			B.Buttons(shop.pnlVehicles, GameUi.ui.pnlShop, "OnClick_btnStatusBaseSled", "OnClick_btnBuyBaseSledMarkII", "OnClick_btnBuyHammerHeadSled",
				"OnClick_btnBuyHammerHeadSledMarkII", "OnClick_btnBuySkeletonSled", "OnClick_btnBuyRocketSled", "OnClick_btnBuyRocketSledMarkII");
		}
	}
}

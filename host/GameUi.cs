/*
 * Builds the game scene's UI under one Ngui object whose InGameUIHandler is kept in ui. The HUD,
 * the quick bar and the hidden panels come first, then the loading overlay, shop, achievements,
 * quests, stats and tooltips. The order matters: AchievementsUi needs ui.pnlAchievements from
 * BuildPanels, and guisToHide reads QuestsUi.DialogBox, so QuestsUi.Build must run before that
 * list is made. Most buttons and panels pass Ngui as their second object, and the panels hang
 * under Ngui too.
 */
using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The game scene's NGUI tree ("Ngui" with InGameUIHandler): the HUD, the quick bar, the in-game
	// panels and their buttons, the shop, the achievements, the stats window, the tooltips and the
	// message displays. The HUD is made before the panels, so the HUD's "lblHealth" is the one
	// found by name.
	public static class GameUi {
		public static GameObject Ngui;
		public static InGameUIHandler ui;

		public static void Build() {
			Ngui = B.Obj("Ngui");
			ui = Ngui.AddComponent<InGameUIHandler>();
			GameObject hud = BuildHud();
			GameObject quickBar = BuildQuickBar();
			BuildPanels();
			PoolsScene.BuildLoading(hud);
			ShopUi.Build();
			AchievementsUi.Build();
			QuestsUi.Build();
			BuildStats();
			BuildToolTips();
			// Only the HUD, the quick bar and the quest dialog box are in this list; the other
			// panels are not.
			ui.guisToHide = new GuiToHide[] {
				new GuiToHide { pnlToHide = hud },
				new GuiToHide { pnlToHide = quickBar },
				new GuiToHide { pnlToHide = QuestsUi.DialogBox },
			};
		}

		static GameObject BuildHud() {
			GameObject hud = B.Obj("pnlHud", Ngui);
			ui.lblSpeedAndHangTime = B.Label("lblSpeedAndHangTime", hud, "0.00 : 0.00");
			ui.lblCurrentBoost = B.Label("lblCurrentBoost", hud, "0");
			ui.lblCurrentSpeed = B.Label("lblCurrentSpeed", hud, "0");
			// The HP and fuel bars are plain widgets that are not stored on ui.
			B.Widget("progressBarHP", hud);
			B.Label("lblHealth", hud);
			B.Widget("ProgressBarRocketFuel", hud);
			// The buff handler sits under SystemStuff while its grid sits in the HUD. Buff icons
			// come from the resource registered under prefabName, which BuildIcon's factory makes
			// through EngineHost.Prefab.
			BuffsHandler buffs = B.Obj("BuffsHandler", GameScene.SystemStuff).AddComponent<BuffsHandler>();
			buffs.goGrid = B.Obj("gridBuffs", hud);
			buffs.goGrid.AddComponent<UIGrid>();
			buffs.prefabName = "Prefabs/guiBuffsItem";
			// The resource path is read back from prefabName, so the two cannot drift apart.
			EngineHost.RegisterResource(buffs.prefabName, EngineHost.Prefab(BuffIcon));

			MsgDisplay msg = B.Obj("MsgDisplay", GameScene.SystemStuff).AddComponent<MsgDisplay>();
			msg.lblMessage = B.Label("lblMessage", hud);
			// Both message labels start hidden. Only the coin label is filled at build time, from
			// the current coin count.
			msg.lblMessage.gameObject.SetActive(false);
			msg.lblGoldCount = B.Label("lblGoldCount", hud, CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS).ToString());
			MsgDisplayBonus bonus = B.Obj("MsgDisplayBonus", GameScene.SystemStuff).AddComponent<MsgDisplayBonus>();
			bonus.lblMessage = B.Label("lblBonusMessage", hud);
			bonus.lblMessage.gameObject.SetActive(false);
			bonus.spriteIcon = B.Widget("spriteBonusIcon", hud, false).GetComponent<UISprite>();

			B.Buttons(hud, Ngui, "OnClick_CycleCam", "OnClick_DisplayHelp", "OnClick_DisplayShop", "OnClick_DisplayTrinkets",
				"OnClick_DisplayAchievements", "OnClick_DisplayQuestsLog", "OnClick_DisplayInGameMainMenu");
			ui.theArrow = B.Obj("theArrow", hud);
			ui.spriteHelpArrowAnnoying = B.Widget("spriteHelpArrowAnnoying", ui.theArrow).GetComponent<UISprite>();
			ui.spriteGuiHelp = B.Widget("spriteGuiHelp", hud);
			ui.spriteRadarFader = B.Widget("spriteRadarFader", hud);
			// The fader's alpha tween runs for 2 seconds and then calls OnTweenFinished_GoGame on
			// Ngui.
			TweenAlpha fade = ui.spriteRadarFader.AddComponent<TweenAlpha>();
			fade.duration = 2f;
			fade.eventReceiver = Ngui;
			fade.callWhenFinished = "OnTweenFinished_GoGame";

			// The demo boost box and the finish panel start inactive inside the HUD. In Unity an
			// inactive parent also hides its children, so hiding the HUD hides these too.
			ui.pnlDemoBoxBoost = B.Obj("pnlDemoBoxBoost", hud, false);
			B.Buttons(ui.pnlDemoBoxBoost, Ngui, "OnClick_DemoBoxSpeedBoost");
			ui.pnlFinishGame = B.Obj("pnlFinishGame", hud, false);
			ui.lblBroketnBonesTitle = B.Label("lblBroketnBonesTitle", ui.pnlFinishGame, "Broken Bones");
			ui.lblBrokenBones = B.Label("lblBrokenBones", ui.pnlFinishGame, "0");
			B.Buttons(ui.pnlFinishGame, Ngui, "OnClick_FinishGame");
			return hud;
		}

		// A buff's icon in the HUD's grid: its title, description, time left, icon and colour.
		static GameObject BuffIcon() {
			GameObject icon = B.Obj("guiBuffsItem");
			B.Wire(icon.AddComponent<BuffsItem>(), icon);
			return icon;
		}

		static GameObject BuildQuickBar() {
			ui.pnlQuickBar = B.Obj("pnlQuickBar", Ngui);
			// i runs from 1 to 10 and i % 10 turns the last value into 0. So the slots are named 1
			// to 9 and then 0, for example btnQuickSlot0 when i is 10.
			for (int i = 1; i <= 10; i++) {
				string slot = (i % 10).ToString();
				GameObject button = B.Button("btnQuickSlot" + slot, ui.pnlQuickBar, Ngui, "OnClick_UseQuickBarSlot" + slot);
				// B.Set stores the slot's sprite and count label on ui under the slot-numbered
				// names.
				B.Set(ui, "spriteQuickSlot" + slot, B.Widget("spriteQuickSlot" + slot, button).GetComponent<UISprite>());
				B.Set(ui, "lblQuickSlotCount" + slot, B.Label("lblQuickSlotCount" + slot, button, "0"));
			}
			// The show button lives on Ngui and the hide button inside the bar, and both call the
			// same OnClick_DisplayQuickBar.
			ui.showPnlQuickbar = B.Button("showPnlQuickbar", Ngui, Ngui, "OnClick_DisplayQuickBar");
			ui.hidePnlQuickbar = B.Button("hidePnlQuickbar", ui.pnlQuickBar, Ngui, "OnClick_DisplayQuickBar");
			return ui.pnlQuickBar;
		}

		static void BuildPanels() {
			ui.pnlHelp = B.Obj("pnlHelp", Ngui, false);
			B.Label("lblHelp", ui.pnlHelp, "Up drives, Left and Right steer, Down brakes in the air, Space jumps and fires rockets, C changes the camera.");
			// Keyboard help is hidden on mobile and tilt help everywhere else.
			ui.toDisableOnMobile = new[] { B.Label("lblHelpKeyboard", ui.pnlHelp, "Keys 1 to 8 use the potions of the quick bar.").gameObject };
			ui.toDisableOnNonMobile = new[] { B.Label("lblHelpTilt", ui.pnlHelp, "Tilt to steer, swipe up to jump.").gameObject };
			B.Buttons(ui.pnlHelp, Ngui, "OnClick_CloseHelp");

			ui.pnlTrinkets = B.Obj("pnlTrinkets", Ngui, false);
			B.Buttons(ui.pnlTrinkets, Ngui, "OnClick_CloseTrinkets");
			ui.pnlAchievements = B.Obj("pnlAchievements", Ngui, false);
			B.Buttons(ui.pnlAchievements, Ngui, "OnClick_CloseAchievements");
			ui.pnlQuestsLog = B.Obj("pnlQuestsLog", Ngui, false);
			B.Buttons(ui.pnlQuestsLog, Ngui, "OnClick_CloseQuestsLog");

			ui.pnlInGameMain = B.Obj("pnlInGameMain", Ngui, false);
			B.Buttons(ui.pnlInGameMain, Ngui, "OnClick_ResumePlay", "OnClick_DisplayMenuSettings", "OnClick_DisplayQuitMenu");
			ui.pnlQuit = B.Obj("pnlQuit", Ngui, false);
			B.Buttons(ui.pnlQuit, Ngui, "OnClick_BackToMainMenu", "OnClick_BackToGame");
			ui.pnlSettings = B.Obj("pnlSettings", Ngui, false);
			B.Buttons(ui.pnlSettings, Ngui, "OnClick_DisplaySettingsStartingScreen", "OnPress_FullScreen", "OnClick_DisplayInGameMainMenu");
			B.Button("btnSettingsQuickBar", ui.pnlSettings, Ngui, "OnClick_DisplayQuickBar");
			// This one button targets the FpsCounter object found by name instead of Ngui. That
			// object must exist by this point for the button to have a target.
			B.Button("btnSettingsFps", ui.pnlSettings, GameObject.Find("FpsCounter"), "ToggleLabel");
			ui.pnlSettingsShowStartingMenu = B.Obj("pnlSettingsShowStartingMenu", Ngui, false);
			B.Buttons(ui.pnlSettingsShowStartingMenu, Ngui, "OnClick_btnSettings_SetStartingMenuHelpDisplay", "OnClick_btnSettings_SetStartingMenuAchievements",
				"OnClick_btnSettings_SetStartingMenuTrinkets", "OnClick_btnSettings_SetStartingMenuShopPotions", "OnClick_btnSettings_SetStartingMenuShopSkills",
				"OnClick_btnSettings_SetStartingMenuShopVehicles");
		}

		// The stats window shown on death, its record badges hidden until a record is set.
		static void BuildStats() {
			StatisticsHandler stats = B.Obj("StatisticsHandler", GameScene.SystemStuff).AddComponent<StatisticsHandler>();
			// The window starts hidden. Its two record labels are hidden right after creation, and
			// B.Wire runs only once they exist.
			stats.statsWindow = B.Obj("pnlStats", Ngui, false);
			GuiStatWindow window = stats.statsWindow.AddComponent<GuiStatWindow>();
			window.lblTopSpeedRecord_NewRecordSet = B.Label("lblTopSpeedRecord_NewRecordSet", stats.statsWindow, "New Record!").gameObject;
			window.lblBestHangTime_NewRecordSet = B.Label("lblBestHangTime_NewRecordSet", stats.statsWindow, "New Record!").gameObject;
			window.lblTopSpeedRecord_NewRecordSet.SetActive(false);
			window.lblBestHangTime_NewRecordSet.SetActive(false);
			B.Wire(window, stats.statsWindow);
			// Here the stats window itself is passed where other panels pass Ngui, with the
			// handler OnPress_GameOver.
			B.Buttons(stats.statsWindow, stats.statsWindow, "OnPress_GameOver");
		}

		// A window for each tooltip, shown once a round.
		static void BuildToolTips() {
			ToolTipHandler handler = B.Obj("ToolTipHandler", GameScene.SystemStuff).AddComponent<ToolTipHandler>();
			Array names = Enum.GetValues(typeof(ToolTipHandler.TOOLTIPNAME));
			// The array is sized to the enum's length and filled in enum order, one entry per
			// tooltip name.
			handler.toolTips = new ToolTipObject[names.Length];
			int i = 0;
			foreach (ToolTipHandler.TOOLTIPNAME name in names) {
				GameObject window = B.Obj("tt" + name, Ngui, false);
				B.Label("lblTip" + name, window, ToolTipText(name));
				// The same window serves as both the desktop and the mobile window, and no other
				// UI objects are enabled with it.
				handler.toolTips[i++] = new ToolTipObject { ttName = name, toolTipWindow = window, toolTipWindowMobile = window, uiObjectsToEnable = new GameObject[0] };
			}
		}

		static string ToolTipText(ToolTipHandler.TOOLTIPNAME name) {
			switch (name) {
			case ToolTipHandler.TOOLTIPNAME.ACHIEVEMENTS: return "Achievement earned! Press P to see them all.";
			case ToolTipHandler.TOOLTIPNAME.BOOSTAMOUNT: return "Every coin adds to your boost.";
			case ToolTipHandler.TOOLTIPNAME.COINS: return "Coins buy upgrades in the shop.";
			case ToolTipHandler.TOOLTIPNAME.HANGTIME: return "Your best hang time this run.";
			case ToolTipHandler.TOOLTIPNAME.HEALTHBAR: return "Your health: big changes in speed hurt.";
			case ToolTipHandler.TOOLTIPNAME.SHOP: return "Press I to spend your coins in the shop.";
			case ToolTipHandler.TOOLTIPNAME.SPEED: return "Your current speed.";
			case ToolTipHandler.TOOLTIPNAME.TOPSPEED: return "Your top speed this run.";
			// Any name without its own case falls through to this trinkets text.
			default: return "Trinkets found! Press O to see them.";
			}
		}
	}
}

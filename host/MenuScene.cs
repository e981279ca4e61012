/*
 * Builds the menu scene's objects in code and wires them to the components that drive them. Build
 * creates the GameManager and SceneSwitcher, then a "Menu" root carrying Menu_Main, whose public
 * fields receive the panels, labels and buttons it works on. Every button is handed that root and
 * the name of a Menu_Main handler as a string, so renaming a handler means renaming the string
 * here too. Build then calls BuildOtherLayout, which makes a second, separate root whose three
 * components hold references to the same panel objects, so a panel one of them hides is hidden for
 * the others as well.
 */
using UnityEngine;

namespace Host {
	// The menu scene: the GameManager, the SceneSwitcher, Menu_Main with its panels, and the other
	// menu layout of MainMenu_Play, MainMenu_Back and MainMenu_Quit.
	public static class MenuScene {
		public static void Build() {
			// GameManager and Menu_Main both read the merchant from Game.Options, so the two
			// always agree within one build.
			GameManager manager = Host.Build.Obj("GameManager").AddComponent<GameManager>();
			manager.merchant = Game.Options.Merchant;
			manager.isDemo = Game.Options.Lite;
			GameObject switcher = Host.Build.Obj("SceneSwitcher");
			switcher.AddComponent<SceneSwitcher>();

			GameObject root = Host.Build.Obj("Menu");
			Menu_Main menu = root.AddComponent<Menu_Main>();
			menu.merchant = Game.Options.Merchant;
			// Menu_Main is given the SceneSwitcher's GameObject rather than its component.
			menu.sceneSwitcher = switcher;
			menu.bg = Host.Build.Obj("bg", root);
			menu.logo = Host.Build.Obj("logo", root);
			menu.pnlLoading = Host.Build.Obj("pnlLoading", root);
			menu.lblLoading = Host.Build.Label("lblLoading", menu.pnlLoading);
			// Objects passed false are created inactive; here the test-build texture and the
			// credits close button start hidden.
			menu.textureTestBuild = Host.Build.Obj("textureTestBuild", root, false);
			menu.btnCreditsClose = Host.Build.Button("btnCreditsClose", root, root, "OnClick_btnCloseCredits", false);

			// pnlMenuMain is the only menu panel created active, so it is what shows first; the
			// play, profile and calibrate panels below start hidden.
			menu.pnlMenuMain = Host.Build.Obj("pnlMenuMain", root);
			menu.btnPlay = Host.Build.Button("btnPlay", menu.pnlMenuMain, root, "OnClick_btnPlay");
			Host.Build.Button("btnManageProfiles", menu.pnlMenuMain, root, "OnClick_btnManageProfiles");
			Host.Build.Button("btnCalibrate", menu.pnlMenuMain, root, "OnClick_btnCalibrate");
			menu.btnCredits = Host.Build.Button("btnCredits", menu.pnlMenuMain, root, "OnClick_btnCredits");
			menu.btnExit = Host.Build.Button("btnExit", menu.pnlMenuMain, root, "OnClick_btnExit");

			menu.pnlMenuPlay = Host.Build.Obj("pnlMenuPlay", root, false);
			menu.pnlManageProfiles = Host.Build.Obj("pnlManageProfiles", root, false);
			// One pass per save slot, 1 to 6, building matching entries in two panels: a resume
			// button in pnlMenuPlay and a clear-data button in pnlManageProfiles. Each button
			// calls the handler with its slot number, for example OnClick_btnResume3 and
			// OnClick_btnClearData3 for slot 3.
			for (int i = 1; i <= 6; i++) {
				GameObject resume = Host.Build.Button("btnResume" + i, menu.pnlMenuPlay, root, "OnClick_btnResume" + i);
				// Set takes the member name as a string, so these labels reach Menu_Main only
				// while it has members named lblPlaySlot1..6 and lblClearSlot1..6.
				Host.Build.Set(menu, "lblPlaySlot" + i, Host.Build.Label("lblPlaySlot" + i, resume));
				GameObject clear = Host.Build.Button("btnClearData" + i, menu.pnlManageProfiles, root, "OnClick_btnClearData" + i);
				Host.Build.Set(menu, "lblClearSlot" + i, Host.Build.Label("lblClearSlot" + i, clear));
			}
			// Each hidden panel gets its own btnBack, all calling the same OnClick_btnBack
			// handler; the shared name is possible because each has a different parent.
			Host.Build.Button("btnBack", menu.pnlMenuPlay, root, "OnClick_btnBack");
			Host.Build.Button("btnBack", menu.pnlManageProfiles, root, "OnClick_btnBack");

			menu.pnlCalibrate = Host.Build.Obj("pnlCalibrate", root, false);
			menu.lblCurrentCalibration = Host.Build.Label("lblCurrentCalibration", menu.pnlCalibrate);
			Host.Build.Button("btnCalibrateNow", menu.pnlCalibrate, root, "OnClick_btnCalibrateNow");
			Host.Build.Button("btnBack", menu.pnlCalibrate, root, "OnClick_btnBack");

			BuildOtherLayout();
		}

		static void BuildOtherLayout() {
			// This root is separate from "Menu"; the panels start with logo, play and back shown
			// and the other four hidden.
			GameObject root = Host.Build.Obj("MenuLayout");
			GameObject pnlLogo = Panel("pnlLogo", root, true);
			GameObject pnlPlay = Panel("pnlPlay", root, true);
			GameObject pnlNewOrLoad = Panel("pnlNewOrLoad", root, false);
			GameObject pnlLoad = Panel("pnlLoad", root, false);
			GameObject pnlStory = Panel("pnlStory", root, false);
			GameObject pnlBack = Panel("pnlBack", root, true);
			GameObject pnlQuit = Panel("pnlQuit", root, false);

			// MainMenu_Play only needs the play panel and the new-or-load panel, while
			// MainMenu_Back below gets all seven panels.
			GameObject playObject = Host.Build.Obj("MainMenu_Play", root);
			MainMenu_Play play = playObject.AddComponent<MainMenu_Play>();
			play.pnlPlay = pnlPlay;
			play.pnlNewOrLoad = pnlNewOrLoad;
			Host.Build.Button("btnPressPlay", pnlPlay, playObject, "PressPlay");

			GameObject backObject = Host.Build.Obj("MainMenu_Back", root);
			MainMenu_Back back = backObject.AddComponent<MainMenu_Back>();
			back.pnlLoad = pnlLoad;
			back.pnlLogo = pnlLogo;
			back.pnlNewOrLoad = pnlNewOrLoad;
			back.pnlPlay = pnlPlay;
			back.pnlBack = pnlBack;
			back.pnlQuit = pnlQuit;
			back.pnlStory = pnlStory;
			Host.Build.Button("btnPressBack", pnlBack, backObject, "PressBack");

			GameObject quitObject = Host.Build.Obj("MainMenu_Quit", root);
			// The AudioSource is added before MainMenu_Quit, so it is already on the object when
			// that component is added; the quit clips are played on this object.
			quitObject.AddComponent<AudioSource>();
			MainMenu_Quit quit = quitObject.AddComponent<MainMenu_Quit>();
			quit.pnlPlay = pnlPlay;
			quit.pnlQuit = pnlQuit;
			quit.pnlBack = pnlBack;
			quit.quitClips = new AudioClip[] { Host.Build.Clip("quit1", 1.5f), Host.Build.Clip("quit2", 2f) };
			Host.Build.Button("btnPressQuit", pnlQuit, quitObject, "PressQuit");
			// The return button calls PressBack on MainMenu_Quit's object, not on MainMenu_Back.
			Host.Build.Button("btnQuitReturn", pnlQuit, quitObject, "PressBack");
		}

		// A panel with a caption naming it.
		static GameObject Panel(string name, GameObject parent, bool active) {
			GameObject panel = Host.Build.Obj(name, parent, active);
			// Substring(3) drops the first three characters, so "pnlLogo" gets a label named
			// "lblLogo" that reads "Logo"; every name passed in starts with "pnl".
			Host.Build.Label("lbl" + name.Substring(3), panel, name.Substring(3));
			return panel;
		}
	}
}

/*
 * Sets up the results scene: a stats window holding a GuiStatWindow whose remaining widgets
 * Build.Wire creates, and a continue button that starts hidden.
 */
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The zone 1 results scene: the player's saved stats in the stats window, and the continue
	// button back to the menu.
	public static class ResultsScene {
		public static void Build() {
			B.Obj("SceneSwitcher").AddComponent<SceneSwitcher>();
			B.Obj("StatSubmissionHandler").AddComponent<StatSubmissionHandler>();
			StatisticsHandler stats = B.Obj("StatisticsHandler").AddComponent<StatisticsHandler>();
			stats.statsWindow = B.Obj("pnlResults");
			B.Label("lblResultsTitle", stats.statsWindow, "Zone 1 Results");
			GuiStatWindow window = stats.statsWindow.AddComponent<GuiStatWindow>();
			// Both record markers are set, and hidden, before Wire runs, so Wire leaves them as
			// they are and makes no second object of the same name.
			window.lblTopSpeedRecord_NewRecordSet = B.Obj("lblTopSpeedRecord_NewRecordSet", stats.statsWindow, false);
			window.lblBestHangTime_NewRecordSet = B.Obj("lblBestHangTime_NewRecordSet", stats.statsWindow, false);
			B.Wire(window, stats.statsWindow);
			EnableContinueOnLoad loader = stats.statsWindow.AddComponent<EnableContinueOnLoad>();
			// Starts inactive; a click sends OnPress_LoadMenu to the stats window itself.
			loader.btnContinue = B.Button("btnContinue", stats.statsWindow, stats.statsWindow, "OnPress_LoadMenu", false);
		}
	}
}

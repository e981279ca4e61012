/*
 * Shows tooltip windows for a set time. ShowToolTip picks the toolTips entries with the asked name
 * and, for each one not yet shown this round, or when showAgain is set, marks it shown and starts
 * a DisplayToolTip coroutine. That coroutine shows the window and its extra objects, waits, then
 * hides them again.
 */
using System.Collections;
using UnityEngine;

// On "ToolTipHandler": each tooltip window shows once a round, for the seconds asked.
public class ToolTipHandler : MonoBehaviour {

	public enum TOOLTIPNAME { ACHIEVEMENTS, BOOSTAMOUNT, COINS, HANGTIME, HEALTHBAR, SHOP, SPEED, TOPSPEED, TRINKETS }

	public ToolTipObject[] toolTips = new ToolTipObject[0];

	// showAgain shows a tooltip already shown this round.
	public void ShowToolTip(TOOLTIPNAME ttName, float seconds, bool showAgain = false) {
		// Every entry with a matching name is shown, so two entries sharing a name both appear.
		foreach(ToolTipObject tt in toolTips) {
			if(tt.ttName == ttName && (!tt.isCompletedThisRound || showAgain)) {
				// Nothing here clears isCompletedThisRound, so without showAgain a tooltip shows
				// at most once until other code resets the flag.
				tt.isCompletedThisRound = true;
				StartCoroutine(DisplayToolTip(tt, seconds));
			}
		}
	}

	IEnumerator DisplayToolTip(ToolTipObject tt, float seconds) {
		// Mobile platforms use the mobile window; web and native builds use the other one.
		GameObject window = Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.MOBILE ? tt.toolTipWindowMobile : tt.toolTipWindow;
		tt.isHidden = false;
		window.SetActive(true);
		foreach(GameObject go in tt.uiObjectsToEnable) {
			go.SetActive(true);
		}
		yield return new WaitForSeconds(seconds);
		window.SetActive(false);
		foreach(GameObject go in tt.uiObjectsToEnable) {
			go.SetActive(false);
		}
		tt.isHidden = true;
	}
}

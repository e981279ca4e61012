using UnityEngine;

// On "ToolTipHandler": shows the named tooltip for a while.
public class ToolTipHandler : MonoBehaviour {

	public enum TOOLTIPNAME { ACHIEVEMENTS, BOOSTAMOUNT, COINS, HANGTIME, HEALTHBAR, SHOP, SPEED, TOPSPEED, TRINKETS }

	public void ShowToolTip(TOOLTIPNAME name, float seconds, bool flag = false) {
	}
}

using UnityEngine;

// On "MsgDisplay": goal messages and the gold count.
public class MsgDisplay : MonoBehaviour {

	public void DisplayMessage(string text, Utils.MESSAGESTYLE style) {
	}

	public void UpdateGoldCount() {
	}
}

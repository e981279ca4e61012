/*
 * Shows one centre message for a fixed time and the player's coin count. DisplayMessage sets the
 * text and colour, shows the label and records when it should hide; Update hides it once that time
 * is reached.
 */
using UnityEngine;

// On "MsgDisplay": the centre message, shown for displayTime seconds, and the gold count.
public class MsgDisplay : MonoBehaviour {

	public UILabel lblMessage;
	public UILabel lblGoldCount;
	public float displayTime = 3f;
	public Color goalsColor = Color.yellow;

	private float hideAt;

	void Update() {
		if(lblMessage.gameObject.activeSelf && Time.time >= hideAt) {
			lblMessage.gameObject.SetActive(false);
		}
	}

	public void DisplayMessage(string text, Utils.MESSAGESTYLE style) {
		lblMessage.text = text;
		// Any style other than NONE, meaning either goals style, takes goalsColor.
		lblMessage.color = style == Utils.MESSAGESTYLE.NONE ? Color.white : goalsColor;
		lblMessage.gameObject.SetActive(true);
		// A new message overwrites hideAt, so each call restarts the full displayTime.
		hideAt = Time.time + displayTime;
	}

	public void UpdateGoldCount() {
		lblGoldCount.text = CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS).ToString();
	}
}

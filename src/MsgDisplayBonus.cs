/*
 * Shows a bonus message with an optional icon for displayTime seconds; DisplayMessage shows both
 * and sets when they hide, and Update hides both together.
 */
using UnityEngine;

// On "MsgDisplayBonus": the bonus message with its icon, shown for displayTime seconds.
public class MsgDisplayBonus : MonoBehaviour {

	public UILabel lblMessage;
	public UISprite spriteIcon;
	public float displayTime = 3f;

	private float hideAt;

	void Update() {
		// Only the label's state is checked, and the icon is hidden along with it.
		if(lblMessage.gameObject.activeSelf && Time.time >= hideAt) {
			lblMessage.gameObject.SetActive(false);
			spriteIcon.gameObject.SetActive(false);
		}
	}

	public void DisplayMessage(string text, Utils.MESSAGESTYLEBONUS style, string spriteName = "") {
		lblMessage.text = text;
		lblMessage.gameObject.SetActive(true);
		spriteIcon.spriteName = spriteName;
		// The icon only shows when a sprite name is given; the default leaves it hidden.
		spriteIcon.gameObject.SetActive(spriteName != string.Empty);
		hideAt = Time.time + displayTime;
	}
}

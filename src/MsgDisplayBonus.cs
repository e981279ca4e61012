using UnityEngine;

// On "MsgDisplayBonus": bonus messages with an optional sprite.
public class MsgDisplayBonus : MonoBehaviour {

	public void DisplayMessage(string text, Utils.MESSAGESTYLEBONUS style, string spriteName = "") {
	}
}

using UnityEngine;
using System.Collections;

// On the buff-icon prefab: one running buff and its countdown.
public class BuffsItem : MonoBehaviour {

	public float timeToDisplay;
	public string description;
	public string title;
	public string spriteIcon;
	public Color bgColor;
	public Utils.BuffNames bName;

	public UILabel lblBuffTitle;
	public UILabel lblBuffDescription;
	public UILabel lblBuffTime;
	public UISprite spriteBuffIcon;
	public UISprite spriteBuffBg;

	public void StartBuffCountdown() {
		lblBuffTitle.text = title;
		lblBuffDescription.text = description;
		spriteBuffIcon.spriteName = spriteIcon;
		spriteBuffBg.color = bgColor;
		StartCoroutine(CountDown());
	}

	// The seconds left show in whole seconds. At the end this copy leaves the list first, so the
	// Remove method sees whether another copy of the buff is still running.
	IEnumerator CountDown() {
		while(timeToDisplay > 0) {
			lblBuffTime.text = ((int)timeToDisplay).ToString();
			yield return null;
			timeToDisplay -= Time.deltaTime;
		}
		BuffsHandler bh = GameManager.GetBuffsHandler();
		bh.buffs.Remove(this);
		bh.RemoveBuffAffect(bName);
		Destroy(gameObject);
		bh.goGrid.GetComponent<UIGrid>().repositionNow = true;
	}
}

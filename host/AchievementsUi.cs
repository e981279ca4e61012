using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The achievement list of the game scene, its manager and the popup shown when one unlocks.
	public static class AchievementsUi {
		// One row for each achievement, and the popup shown when one unlocks.
		public static void Build() {
			AchievementManager manager = B.Obj("AchievementManager", GameScene.SystemStuff).AddComponent<AchievementManager>();
			manager.audioSFX = GameObject.Find("Audio_FX").GetComponent<RandomAudioGenerator>();
			manager.achievementFX = B.Obj("achievementFX", GameUi.Ngui);
			manager.achievementFX.AddComponent<TweenScale>().enabled = false;
			Array names = Enum.GetValues(typeof(Utils.ACHIEVEMENTNAMES));
			manager.achievements = new AchievementItem[names.Length];
			GameObject grid = B.Obj("gridAchievements", GameUi.ui.pnlAchievements);
			int i = 0;
			foreach (Utils.ACHIEVEMENTNAMES name in names) {
				AchievementItem row = Row(B.Obj("achievement" + name, grid));
				row.achievementName = name;
				row.descriptionEarned = Utils.GetAchievementName(name);
				row.descriptionUnearned = Utils.GetAchievementName(name);
				row.rewardType = AchievementManager.REWARDTYPE.COINS;
				row.rewardAmount = 100;
				manager.achievements[i++] = row;
			}
			manager.achievementAnimator = Row(B.Obj("achievementPopup", GameUi.Ngui));
			GameObject container = manager.achievementAnimator.achievementContainer;
			container.SetActive(false);
			foreach (UITweener tween in new UITweener[] { container.AddComponent<TweenAlpha>(), container.AddComponent<TweenScale>(), container.AddComponent<TweenPosition>() }) {
				tween.enabled = false;
			}
		}

		static AchievementItem Row(GameObject go) {
			AchievementItem row = go.AddComponent<AchievementItem>();
			row.achievementContainer = B.Obj("achievementContainer", go);
			GameObject parent = row.achievementContainer;
			foreach (string sprite in new[] { "lblDateBg", "bgUnlockedAmount", "bg", "sprite" }) {
				GameObject widget = B.Obj(sprite, parent);
				widget.AddComponent<UISprite>();
				B.Set(row, sprite, widget);
			}
			B.Wire(row, parent);
			return row;
		}
	}
}

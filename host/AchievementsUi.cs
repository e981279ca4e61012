/*
 * Builds the achievement manager under SystemStuff, one AchievementItem row for each entry of the
 * static table, and a separate popup row, then adds the zone trigger and gives the player its zone
 * timer. The table drives everything: Build walks it once, so the manager's achievements array has
 * the table's length and order, and each row's icon is named after its achievement. Row serves
 * both the list rows and the popup, so both get the same container and four sprite widgets. Build
 * reads GameScene.SystemStuff, GameScene.Player, GameUi.Ngui and GameUi.ui.pnlAchievements and
 * finds "Audio_FX" by name, so all of these must exist before it runs.
 */
using System;
using UnityEngine;
using B = Host.Build;
using R = AchievementManager.REWARDTYPE;

namespace Host {
	// The achievement list of the game scene, its manager and the popup shown when one unlocks, and
	// the "InTheZone" stretch of the course with the player's zone timer.
	public static class AchievementsUi {
		/// <summary>
		/// One table row: the achievement it stands for, its two texts, and the reward kind with
		/// its amount. Build copies these field by field onto an AchievementItem.
		/// </summary>
		struct Entry {
			public Utils.ACHIEVEMENTNAMES name;
			public string unearned, earned;
			public R reward;
			public int amount;
		}

		/// <summary>
		/// Shorthand that keeps each table line to one call; the arguments map one to one onto the
		/// fields.
		/// </summary>
		static Entry E(Utils.ACHIEVEMENTNAMES name, string unearned, string earned, R reward, int amount) {
			return new Entry { name = name, unearned = unearned, earned = earned, reward = reward, amount = amount };
		}

		// Every achievement in Utils.ACHIEVEMENTNAMES order: what it asks, what it says once earned,
		// and its reward.
		static readonly Entry[] entries = {
			E(Utils.ACHIEVEMENTNAMES.BIGAIR, "Stay in the air for 5 seconds.", "You stayed in the air for 5 seconds.", R.COINS, 100),
			E(Utils.ACHIEVEMENTNAMES.LONGAIR, "Stay in the air for 10 seconds.", "You stayed in the air for 10 seconds.", R.COINS, 250),
			E(Utils.ACHIEVEMENTNAMES.HUGEAIR, "Stay in the air for 15 seconds.", "You stayed in the air for 15 seconds.", R.SPEEDBOOSTS, 3),
			E(Utils.ACHIEVEMENTNAMES.KINGAIR, "Stay in the air for 20 seconds.", "You stayed in the air for 20 seconds.", R.COINS, 1000),
			E(Utils.ACHIEVEMENTNAMES.GODLYAIR, "Stay in the air for 25 seconds.", "You stayed in the air for 25 seconds.", R.ANTIGRAVITYPOTION, 3),
			E(Utils.ACHIEVEMENTNAMES.MASTEROFTHESKY, "Stay in the air for 30 seconds.", "You stayed in the air for 30 seconds.", R.COINS, 2500),
			E(Utils.ACHIEVEMENTNAMES.HIGHSPEED, "Go faster than 50.", "You went faster than 50.", R.SPEEDBOOSTS, 1),
			E(Utils.ACHIEVEMENTNAMES.CRAZYSPEED, "Go faster than 100.", "You went faster than 100.", R.SPEEDBOOSTS, 2),
			E(Utils.ACHIEVEMENTNAMES.FURIOUSSPEED, "Go faster than 200.", "You went faster than 200.", R.COINS, 500),
			E(Utils.ACHIEVEMENTNAMES.RIDICULOUSSPEED, "Go faster than 300.", "You went faster than 300.", R.FROSTPOTION, 3),
			E(Utils.ACHIEVEMENTNAMES.LUDICROUSSPEED, "Go faster than 400.", "You went faster than 400.", R.COINS, 1000),
			E(Utils.ACHIEVEMENTNAMES.ULTIMATESPEED, "Go faster than 500.", "You went faster than 500.", R.SLICKPOTION, 5),
			E(Utils.ACHIEVEMENTNAMES.TRAVEL1000METERS, "Travel 1,000 meters.", "You travelled 1,000 meters.", R.COINS, 100),
			E(Utils.ACHIEVEMENTNAMES.TRAVEL100000METERS, "Travel 100,000 meters.", "You travelled 100,000 meters.", R.COINS, 2500),
			E(Utils.ACHIEVEMENTNAMES.TRAVEL1000000METERS, "Travel 1,000,000 meters.", "You travelled 1,000,000 meters.", R.COINS, 10000),
			E(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL1, "Raise your boost by 100.", "You raised your boost by 100.", R.COINS, 100),
			E(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL2, "Raise your boost by 250.", "You raised your boost by 250.", R.SPEEDBOOSTS, 3),
			E(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL3, "Raise your boost by 500.", "You raised your boost by 500.", R.COINS, 500),
			E(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL4, "Raise your boost by 750.", "You raised your boost by 750.", R.SPEEDBOOSTS, 5),
			E(Utils.ACHIEVEMENTNAMES.BOOSTERLEVEL5, "Raise your boost by 1000.", "You raised your boost by 1000.", R.COINS, 1000),
			E(Utils.ACHIEVEMENTNAMES.BOOSTUSE1, "Use a speed potion.", "You used your first speed potion.", R.SPEEDBOOSTS, 1),
			E(Utils.ACHIEVEMENTNAMES.BOOSTUSE100, "Use 100 speed potions.", "You used 100 speed potions.", R.SPEEDBOOSTS, 10),
			E(Utils.ACHIEVEMENTNAMES.HEALTHPOTIONUSE1, "Use a health potion.", "You used your first health potion.", R.HEALTHPACKS, 1),
			E(Utils.ACHIEVEMENTNAMES.HEALTHPOTIONUSE100, "Use 100 health potions.", "You used 100 health potions.", R.HEALTHPACKS, 10),
			E(Utils.ACHIEVEMENTNAMES.PENNYPINCHER, "Ride for 10 minutes without spending a coin.", "You rode for 10 minutes without spending a coin.", R.COINS, 1000),
			E(Utils.ACHIEVEMENTNAMES.SURVIVALIST, "Survive for 20 minutes in one ride.", "You survived for 20 minutes in one ride.", R.HEALTHPACKS, 5),
			E(Utils.ACHIEVEMENTNAMES.JUNKDEALER, "Collect 5 common, 5 uncommon, 5 rare and 2 legendary trinkets.", "You collected 5 common, 5 uncommon, 5 rare and 2 legendary trinkets.", R.COINS, 2000),
			E(Utils.ACHIEVEMENTNAMES.COLLECT15COMMON, "Collect 15 common trinkets.", "You collected 15 common trinkets.", R.COINS, 250),
			E(Utils.ACHIEVEMENTNAMES.COLLECT10UNCOMMON, "Collect 10 uncommon trinkets.", "You collected 10 uncommon trinkets.", R.STINKPOTION, 3),
			E(Utils.ACHIEVEMENTNAMES.COLLECT5RARE, "Collect 5 rare trinkets.", "You collected 5 rare trinkets.", R.RAINBALLPOTION, 3),
			E(Utils.ACHIEVEMENTNAMES.COLLECT1LEGENDARY, "Collect a legendary trinket.", "You collected a legendary trinket.", R.COINS, 1000),
			E(Utils.ACHIEVEMENTNAMES.HOESBEDIRTY, "Collect 10 Dirty Hoes.", "You collected 10 Dirty Hoes.", R.STINKPOTION, 2),
			E(Utils.ACHIEVEMENTNAMES.FEELTHELOVE, "Collect 10 Heart Shaped Boxes.", "You collected 10 Heart Shaped Boxes.", R.HEALTHPACKS, 5),
			E(Utils.ACHIEVEMENTNAMES.DEATHKING, "Die 100 times.", "You died 100 times.", R.COINS, 1000),
			E(Utils.ACHIEVEMENTNAMES.DEATHMACHINE, "Die 25 times.", "You died 25 times.", R.COINS, 250),
			E(Utils.ACHIEVEMENTNAMES.DEATHVIRGIN, "Die for the first time.", "You died for the first time.", R.HEALTHPACKS, 1),
			E(Utils.ACHIEVEMENTNAMES.KONGREGATEHERO, "Survive for 5 minutes in one ride.", "You survived for 5 minutes in one ride.", R.COINS, 500),
			E(Utils.ACHIEVEMENTNAMES.YETIPOTION, "Earn every other achievement.", "You earned every other achievement: the Yeti Potion is yours.", R.YETIPOTION, 1),
			E(Utils.ACHIEVEMENTNAMES.ZONETIME1, "Stay in the zone for 1 minute.", "You stayed in the zone for 1 minute.", R.COINS, 250),
			E(Utils.ACHIEVEMENTNAMES.ZONETIME5, "Stay in the zone for 5 minutes.", "You stayed in the zone for 5 minutes.", R.COINS, 1000),
			E(Utils.ACHIEVEMENTNAMES.ZONETIME10, "Stay in the zone for 10 minutes.", "You stayed in the zone for 10 minutes.", R.COINS, 2500),
		};

		// One row for each achievement, and the popup shown when one unlocks.
		public static void Build() {
			// The manager hangs under SystemStuff, so GameScene.Build must have made that object
			// before GameUi.Build calls this.
			AchievementManager manager = B.Obj("AchievementManager", GameScene.SystemStuff).AddComponent<AchievementManager>();
			// GameObject.Find looks the audio object up by name, which only works because
			// GameScene.BuildAudio runs before the UI is built. Without it, GetComponent on the
			// null result would throw a NullReferenceException.
			manager.audioSFX = GameObject.Find("Audio_FX").GetComponent<RandomAudioGenerator>();
			manager.achievementFX = B.Obj("achievementFX", GameUi.Ngui);
			// The scale tween is added switched off, so it does not play on its own when the scene
			// starts.
			manager.achievementFX.AddComponent<TweenScale>().enabled = false;
			// The array is sized from the table, so a new entry grows the list with no other
			// change here; i walks it in table order.
			manager.achievements = new AchievementItem[entries.Length];
			// The rows sit in a grid inside the achievements panel, which GameUi.BuildPanels made
			// inactive, so the list stays hidden until that panel is shown.
			GameObject grid = B.Obj("gridAchievements", GameUi.ui.pnlAchievements);
			int i = 0;
			foreach (Entry e in entries) {
				AchievementItem row = Row(B.Obj("achievement" + e.name, grid));
				row.achievementName = e.name;
				row.descriptionEarned = e.earned;
				row.descriptionUnearned = e.unearned;
				row.rewardType = e.reward;
				row.rewardAmount = e.amount;
				// Row gave the item a child named "sprite" carrying a UISprite. Its spriteName
				// becomes the enum name, for example BIGAIR, so each icon is looked up under its
				// achievement's own name.
				row.sprite.GetComponent<UISprite>().spriteName = e.name.ToString();
				manager.achievements[i++] = row;
			}
			// The popup is built like a list row but sits directly under Ngui, outside the
			// achievements panel, so it does not depend on that panel being open.
			manager.achievementAnimator = Row(B.Obj("achievementPopup", GameUi.Ngui));
			GameObject container = manager.achievementAnimator.achievementContainer;
			// The container starts hidden, and its alpha, scale and position tweens are added to
			// it switched off.
			container.SetActive(false);
			foreach (UITweener tween in new UITweener[] { container.AddComponent<TweenAlpha>(), container.AddComponent<TweenScale>(), container.AddComponent<TweenPosition>() }) {
				tween.enabled = false;
			}
			// The zone needs GameScene.Player, which GameScene.Build made before GameUi.Build.
			BuildZone();
		}

		// The zone: the canyon from z 280 to just past the first boulder.
		static void BuildZone() {
			// The player's own box trigger, tagged "Player", is what meets this zone's trigger.
			GameScene.Player.AddComponent<AchievementInTheZone>();
			GameObject zone = B.Obj("InTheZone");
			// The tag is set as well as the name, for scripts that check the tag.
			zone.tag = "InTheZone";
			// Centre plus or minus half the size gives the box's extent: x 903 to 1097, y 0 to
			// 1000, and z 280 to 1510 (895 ± 615).
			zone.transform.position = new Vector3(1000, 500, 895);
			BoxCollider box = zone.AddComponent<BoxCollider>();
			// A trigger reports entry and exit without pushing the player away.
			box.isTrigger = true;
			box.size = new Vector3(194, 1000, 1230);
		}

		/// <summary>
		/// Makes an AchievementItem on go with a child container that holds four UISprite widgets.
		/// B.Set stores each widget on the item under its own name.
		/// </summary>
		static AchievementItem Row(GameObject go) {
			AchievementItem row = go.AddComponent<AchievementItem>();
			row.achievementContainer = B.Obj("achievementContainer", go);
			GameObject parent = row.achievementContainer;
			foreach (string sprite in new[] { "lblDateBg", "bgUnlockedAmount", "bg", "sprite" }) {
				GameObject widget = B.Obj(sprite, parent);
				widget.AddComponent<UISprite>();
				B.Set(row, sprite, widget);
			}
			// B.Wire is called only after all four widgets exist, so it sees the whole container.
			B.Wire(row, parent);
			return row;
		}
	}
}

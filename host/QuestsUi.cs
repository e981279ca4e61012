/*
 * Builds the quest system of the game scene in code. Build creates a QuestsHandler, points it at
 * the quest log panel that GameUi has already made, fills its list with Skinny Bobby's six quests,
 * and registers the log's row prefab under the name the handler uses. It then places a quest giver
 * with a trigger sphere and hands its QuestsTrigger to BuildDialogue, which creates the hidden
 * dialogue box whose buttons call back into that giver. GameUi, GameScene.SystemStuff,
 * GameScene.Player and the HUD's btnDisplayQuestsLog must all exist before Build runs.
 */
using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The quests of the game scene: the handler with its quests, the quest log, the quest giver with
	// its dialogue, and the log's row prefab.
	public static class QuestsUi {
		// The dialogue box, one of the panels the HUD hides (InGameUIHandler.guisToHide).
		public static GameObject DialogBox;

		public static void Build() {
			QuestsHandler quests = B.Obj("QuestsHandler", GameScene.SystemStuff).AddComponent<QuestsHandler>();
			quests.guiQuestsLogWindow = GameUi.ui.pnlQuestsLog;
			// The quest log nests a draggable panel inside pnlQuestsLog and a grid inside that;
			// the handler lays out the quest rows in the grid.
			quests.guiDraggablePanel = B.Obj("pnlQuestsDraggable", GameUi.ui.pnlQuestsLog).AddComponent<UIDraggablePanel>();
			quests.guiQuestsGrid = B.Obj("gridQuests", quests.guiDraggablePanel.gameObject).AddComponent<UIGrid>();
			// AddRange appends the six quests to whatever the handler's list already holds; their
			// order must match Utils.QuestName.
			quests.quests.AddRange(Quests());
			// The log button also has the log rebuilt.
			UIButtonMessage refresh = GameObject.Find("btnDisplayQuestsLog").AddComponent<UIButtonMessage>();
			refresh.target = quests.gameObject;
			refresh.functionName = "RefreshQuestLogData";
			// The row prefab is registered under the handler's own prefabName, so the handler
			// finds it by that name; Row is passed as a method and is not run here.
			EngineHost.RegisterResource(quests.prefabName, EngineHost.Prefab(Row));

			GameObject giver = B.Obj("SkinnyBobbyQuest");
			// The giver starts at this fixed point, and a PlaceOnGround component is added to it
			// as well.
			giver.transform.position = new Vector3(1000, 1000, 300);
			QuestsSkinnyBobby bobby = giver.AddComponent<QuestsSkinnyBobby>();
			// Spread to the canyon's width: up to 18 x the quest number either side, and 18 x the
			// quest number to 1000 ahead.
			bobby.distanceBase = 18;
			// With a multiplier of 1 the spread is 18 times the quest number alone; for quest 3
			// that is up to 54 either side.
			bobby.distanceMultiplier = 1;
			giver.AddComponent<PlaceOnGround>();
			SphereCollider zone = giver.AddComponent<SphereCollider>();
			zone.isTrigger = true;
			// A trigger sphere of radius 20 around the giver.
			zone.radius = 20;
			BuildDialogue(giver.AddComponent<QuestsTrigger>());
		}

		static void BuildDialogue(QuestsTrigger trigger) {
			PlayerMovement move = GameScene.Player.GetComponent<PlayerMovement>();
			// The slot is parented to the living sledder at its local origin.
			trigger.playersSledHolderSlot = B.Obj("PlayerSledHolderSlot", move.sledderAlive);
			trigger.playersSledHolderSlot.transform.localPosition = Vector3.zero;
			trigger.vehiclesParent = move.sled;
			// A mask of 1 selects only bit 0, which is Unity's Default layer.
			trigger.layerMask = 1;
			trigger.slowDownMessages = new[] {
				"Whoa, slow down! Skinny Bobby can't talk to a blur.",
				"Too fast! Come back slower if you want a quest.",
				"Bobby waves, but you are gone before he can speak. Slow down!"
			};
			// The box is created inactive under the NGUI root and is also kept in DialogBox.
			DialogBox = B.Obj("pnlQuestDialogBox", GameUi.Ngui, false);
			trigger.pnlQuestDialogue = DialogBox;
			trigger.lblTitle = B.Label("lblDialogTitle", DialogBox);
			trigger.lblDescription = B.Label("lblDialogDescription", DialogBox);
			trigger.lblResult = B.Label("lblDialogResult", DialogBox);
			GameObject giver = trigger.gameObject;
			// The turn-in, lite-upgrade and close buttons all call handlers on the giver, the
			// object that carries the QuestsTrigger.
			trigger.btnTurnIn = B.Button("btnTurnInQuest", DialogBox, giver, "OnClick_TurnInQuest").GetComponent<UIButton>();
			trigger.lblBtnTurnIn = B.Label("lblBtnTurnIn", trigger.btnTurnIn.gameObject);
			// The lite build's upgrade button starts hidden.
			trigger.btnTurnInDemoMode = B.Button("btnUpgradeLiteVersionFromQuests", DialogBox, giver, "OnClick_UpgradeLiteVersionFromQuests", false).GetComponent<UIButton>();
			trigger.btnClose = B.Button("btnExit", DialogBox, giver, "OnClick_btnExit").GetComponent<UIButton>();
		}

		// A row of the quest log: title, description, requires, receives and the completed mark.
		static GameObject Row() {
			// The row is created with no parent.
			GameObject row = B.Obj("guiQuestsItem");
			row.AddComponent<UIDragPanelContents>();
			foreach (string label in new[] { "lblQuestTitle", "lblQuestDescription", "lblQuestCondition", "lblQuestReward" }) {
				B.Label(label, row);
			}
			// The completed label sits inside its own pnlIsComplete panel, so showing or hiding
			// that panel shows or hides the mark.
			B.Label("lblQuestComplete", B.Obj("pnlIsComplete", row), "Completed");
			return row;
		}

		static QuestsItem Quest(Utils.QuestName name, string title, string description, QuestsConditions conditions, QuestsRewards rewards) {
			return new QuestsItem { qName = name, title = title, description = description, conditions = conditions, rewards = rewards };
		}

		/// <summary>
		/// Potions and Skill wrap their single entry in an array, while Trinkets returns one item
		/// and callers build the array themselves, as quest 6 does with two trinkets.
		/// </summary>
		static QuestsPotions[] Potions(Utils.PotionNames potion, int amount) {
			return new[] { new QuestsPotions { potion = potion, amountOfPotions = amount } };
		}

		static QuestsTrinkets Trinkets(Utils.COLLECTIBLEITEMNAMES trinket, int amount) {
			return new QuestsTrinkets { trinket = trinket, amountOfTrinkets = amount };
		}

		static QuestsSkills[] Skill(Utils.SkillsNames skill, float amount) {
			return new[] { new QuestsSkills { skillName = skill, amountOfSkill = amount } };
		}

		// Skinny Bobby's quests, in Utils.QuestName order.
		static QuestsItem[] Quests() {
			// The quests chain into one another: quest 2 rewards magnet 1 and quest 4 asks for
			// magnet 2; quest 4 pays 2 frost potions and quest 5 asks for 2; quest 3 gives the
			// golden bowl that quest 6 requires.
			return new[] {
				Quest(Utils.QuestName.QUEST1, "Cold Feet", "Skinny Bobby lost his purse in the snow. Bring him some coins for a hot drink and he will share his potions.",
					new QuestsConditions { coins = 50 },
					new QuestsRewards { potions = Potions(Utils.PotionNames.HEALTHPOTION, 2) }),
				Quest(Utils.QuestName.QUEST2, "Race the Yeti", "Bobby wants to race the yeti. He needs speed potions, and pays well for them.",
					new QuestsConditions { potions = Potions(Utils.PotionNames.SPEEDPOTION, 2) },
					new QuestsRewards { coins = 300, skills = Skill(Utils.SkillsNames.MAGNET, 1) }),
				Quest(Utils.QuestName.QUEST3, "Stool Collector", "Bobby collects smelly stools. Do not ask him why.",
					new QuestsConditions { trinkets = new[] { Trinkets(Utils.COLLECTIBLEITEMNAMES.SMELLYSTOOL, 3) } },
					new QuestsRewards { potions = Potions(Utils.PotionNames.ANTIGRAVITYPOTION, 2), trinkets = new[] { Trinkets(Utils.COLLECTIBLEITEMNAMES.GOLDENBOWL, 1) } }),
				Quest(Utils.QuestName.QUEST4, "Pulling Power", "Bobby will only trade with riders whose magnet pulls the coins in.",
					new QuestsConditions { skills = Skill(Utils.SkillsNames.MAGNET, 2) },
					new QuestsRewards { coins = 1000, potions = Potions(Utils.PotionNames.FROSTPOTION, 2) }),
				Quest(Utils.QuestName.QUEST5, "A Gift for Mum", "Bobby's mum loves heart shaped boxes. Bring him two, some coins for the wrapping and frost potions to keep them fresh, and show him you can jump.",
					new QuestsConditions { coins = 1000, potions = Potions(Utils.PotionNames.FROSTPOTION, 2), trinkets = new[] { Trinkets(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX, 2) }, skills = Skill(Utils.SkillsNames.JUMP, 3) },
					new QuestsRewards { potions = Potions(Utils.PotionNames.SLICKPOTION, 3), skills = Skill(Utils.SkillsNames.BOOST, 5) }),
				Quest(Utils.QuestName.QUEST6, "The Yeti's Den", "Bobby has found the yeti's den. Bring him what he needs to get in, and the den's treasure is yours.",
					new QuestsConditions { coins = 3000, potions = Potions(Utils.PotionNames.STINKPOTION, 3), trinkets = new[] { Trinkets(Utils.COLLECTIBLEITEMNAMES.GOLDENBOWL, 1), Trinkets(Utils.COLLECTIBLEITEMNAMES.SNOWMAN, 1) } },
					new QuestsRewards { coins = 5000, potions = Potions(Utils.PotionNames.RAINBALLPOTION, 3), trinkets = new[] { Trinkets(Utils.COLLECTIBLEITEMNAMES.SKINNYBOBBY, 1) } }),
			};
		}
	}
}

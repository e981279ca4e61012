using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// The quests of the game scene: the handler, the quest log and the quest giver.
	public static class QuestsUi {
		public static void Build() {
			QuestsHandler quests = B.Obj("QuestsHandler", GameScene.SystemStuff).AddComponent<QuestsHandler>();
			quests.guiQuestsLogWindow = GameUi.ui.pnlQuestsLog;
			quests.guiDraggablePanel = B.Obj("pnlQuestsDraggable", GameUi.ui.pnlQuestsLog).AddComponent<UIDraggablePanel>();
			quests.guiQuestsGrid = B.Obj("gridQuests", quests.guiDraggablePanel.gameObject).AddComponent<UIGrid>();
			GameObject giver = B.Obj("SkinnyBobbyQuest");
			giver.AddComponent<QuestsSkinnyBobby>();
			giver.AddComponent<PlaceOnGround>();
		}
	}
}

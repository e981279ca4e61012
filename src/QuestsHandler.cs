/*
 * Holds the designer-edited quest list and does the quest bookkeeping: checking a quest's
 * requirements against the player's coins, potions, trinkets and skills, taking the required
 * items, granting rewards, and building the "Requires:"/"Receive:" text. Every lookup goes through
 * GetQuestItemByNameID, so each public method takes a quest name, not a list index. The usual
 * order is CanCompleteQuest, then TakeQuestConditions, then GiveQuestReward, as DoQuestComplete
 * and the quest trigger's turn-in handler both do. RefreshQuestLogData rebuilds the quest log grid
 * from the list and the saved current quest number, using the two string builders for each row's
 * text.
 */
using Assets.Scripts.Utils;
using Holoville.HOTween;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One trinket requirement or reward entry: a collectible kind and how many of it.
/// </summary>
[System.Serializable]
public class QuestsTrinkets
{
    
    public Utils.COLLECTIBLEITEMNAMES trinket;
    public int amountOfTrinkets;
}

/// <summary>
/// One quest as set up in the inspector; its qName is the key GetQuestItemByNameID matches on, and
/// the trigger casts the saved quest number to this enum, so each quest's qName value must equal
/// its quest number.
/// </summary>
[System.Serializable]
public class QuestsItem
{
    public Utils.QuestName qName;

    public string title;

    [Multiline]
    public string description;

    public QuestsRewards rewards;
    public QuestsConditions conditions;

}

public class QuestsHandler : MonoBehaviour
{
    /// <summary>
    /// Resources path of the row prefab that RefreshQuestLogData clones for each quest in the log.
    /// </summary>
    public string prefabName = "Prefabs/guiQuestsItem";

    public int currentQuest = 0;


    public GameObject guiQuestsLogWindow;
    public UIDraggablePanel guiDraggablePanel;
    public UIGrid guiQuestsGrid;

    /// <summary>
    /// Quest definitions in quest-number order; RefreshQuestLogData indexes this list directly by
    /// the saved quest number.
    /// </summary>
    public List<QuestsItem> quests = new List<QuestsItem>();

    /// <summary>
    /// Completes a quest only if its requirements are met, taking the requirements before giving
    /// the rewards; unlike the trigger's turn-in handler, it does not advance the saved current
    /// quest number.
    /// </summary>
    public void DoQuestComplete(Utils.QuestName qName)
    {
        //Calling this from the button in Unity
       //if/else to see if can complete

        if (CanCompleteQuest(qName))
        {
            TakeQuestConditions(qName);
            GiveQuestReward(qName);
        }
    }

    /// <summary>
    /// Returns false at the first shortfall, checking coins, then every potion, trinket and skill
    /// entry in turn; for example a condition of 3 potions with 2 owned fails at the potion check
    /// without looking at trinkets or skills.
    /// </summary>
    public bool CanCompleteQuest(Utils.QuestName qName)
    {
        
        QuestsItem questItem = GetQuestItemByNameID(qName);

        //Conditions Premium Coins Check 
        if (!CoinStore.HasCurrency(CoinStore.CURRENCYTYPE.COINS, questItem.conditions.coins))
        {
            return false;
        }
        
        //Conditions Potions Check 
        if (questItem.conditions.potions.Length > 0)
        {
            foreach (QuestsPotions i in questItem.conditions.potions)
            {
                if (Utils.GetPotionCount(i.potion) < i.amountOfPotions)
                {
                    return false;
                }
            }
        }

        //Conditions Trinkets Check 
        if (questItem.conditions.trinkets.Length > 0)
        {
            foreach (QuestsTrinkets i in questItem.conditions.trinkets)
            {
                if (Utils.GetTrinketCount(i.trinket) < i.amountOfTrinkets)
                {
                    return false;
                }
            }
        }

        //Conditions Skills Check 
        if (questItem.conditions.skills.Length > 0)
        {
            foreach (QuestsSkills i in questItem.conditions.skills)
            {
                if (Utils.GetSkillsAmount(i.skillName) < i.amountOfSkill)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Removes the required coins, trinkets and potions by adding their negative amounts; skill
    /// conditions are only checked in CanCompleteQuest and are never taken away.
    /// </summary>
    public void TakeQuestConditions(Utils.QuestName qName)
    {
        QuestsItem questItem = GetQuestItemByNameID(qName);

        //Take Premium Coins 
        CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -questItem.conditions.coins, true);

        //Take Trinkets 
        foreach (QuestsTrinkets i in questItem.conditions.trinkets)
        {
            Utils.AddTrinketToCollection(i.trinket, -i.amountOfTrinkets);

            // DONT TAKE STAT VALUES ON REMOVE, ONLY ON GIVING
        }
        //Take Potions 
        if (questItem.conditions.potions.Length > 0)
        {

            foreach (QuestsPotions i in questItem.conditions.potions)
            {
                Utils.AddToPotionCount(i.potion, -i.amountOfPotions);
            }
            // Refreshes the potion display once after all potion counts change, and only when
            // potions were actually required.
            GameManager.GetGameUI().RefreshPotions();
        }

    }

    /// <summary>
    /// Grants coins, trinkets, potions and skills, then refreshes the player's vehicle setup with
    /// any boost gained.
    /// </summary>
    public void GiveQuestReward(Utils.QuestName qName)
    {
        QuestsItem questItem = GetQuestItemByNameID(qName);

        //Give Premium Coins 
        CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, questItem.rewards.coins, true);

        //Give Trinkets 
        foreach (QuestsTrinkets i in questItem.rewards.trinkets)
        {
            Utils.AddTrinketToCollection(i.trinket, i.amountOfTrinkets);

            if (GameManager.GetPlayerMovement() != null)
            {
                // Applies the trinket's rarity stat once per reward entry, whatever its amount,
                // and only when a player object exists.
                GameManager.GetPlayerMovement().AddStatCollectibleRarity(GameManager.GetCollectiblesHandler().GetTrinketRarity(i.trinket), i.trinket);
            }

            GameManager.GetCollectiblesHandler().CheckAchievementUnlocks(i.trinket);
        }
        //Give Potions 
        if (questItem.rewards.potions.Length > 0)
        {

            foreach (QuestsPotions i in questItem.rewards.potions)
            {
                Utils.AddToPotionCount(i.potion, i.amountOfPotions);
            }
            GameManager.GetGameUI().RefreshPotions();
        }

        //Give Skills 
        float boostAmount = 0.0f;
        if (questItem.rewards.skills.Length > 0)
        {
            foreach (QuestsSkills i in questItem.rewards.skills)
            {
                if (i.skillName == Utils.SkillsNames.BOOST)
                {
                    boostAmount = i.amountOfSkill;
                }

                GameManager.GetSkillsHandler().AddToSkill(i.skillName, i.amountOfSkill, true);
            }
        }

        // Runs even when no skills were given; skipped, like the stat above, when no player exists.
        if (GameManager.GetPlayerMovement() != null)
        {
            GameManager.GetPlayerMovement().RefreshShopChanges(Utils.GetEquippedVehicleName(), boostAmount, false);
        }
    }


    /// <summary>
    /// Clears the log grid and builds one row for each quest from 0 up to and including the current
    /// quest number, so quests not yet reached stay hidden.
    /// </summary>
    public void RefreshQuestLogData()
    {
        
        // Iterating a Transform yields its direct children, so this destroys every existing row
        // before new ones are added.
        foreach (Transform t in guiQuestsGrid.transform)
        {
            if (t != guiQuestsGrid.transform)
            {
                // NOTE only do runtime from now on, never edit
                GameObject.Destroy(t.gameObject);
            }
        }

        int curID = Utils.GetCurrentQuestNumber();
        // Indexes the list by quest number, so the list order must match the quest numbering; a
        // number at or past Count (all quests turned in) lists every quest as complete.
        if (curID >= quests.Count || quests[curID] != null)
        {
            for (int i = 0; i < quests.Count; i++)
            {
                if (i <= curID)
                {

                    GameObject questsPrefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
                    if (questsPrefab)
                    {

                        GameObject qe = NGUITools.AddChild(guiQuestsGrid.gameObject, questsPrefab);
                        // Pads single-digit indexes so row names sort correctly as strings, e.g. 7
                        // becomes "Quest07" and 12 stays "Quest12".
                        if (i < 10)
                        {
                            qe.name = "Quest0" + i.ToString();
                        }
                        else
                        {
                            qe.name = "Quest" + i.ToString();
                        }


                        GameObject lblTitle = Utils.FindTransform(qe.transform, "lblQuestTitle").gameObject;
                        GameObject lblDescr = Utils.FindTransform(qe.transform, "lblQuestDescription").gameObject;
                        GameObject lblCond = Utils.FindTransform(qe.transform, "lblQuestCondition").gameObject;
                        GameObject lblReward = Utils.FindTransform(qe.transform, "lblQuestReward").gameObject;
                        GameObject lblIsComplete = Utils.FindTransform(qe.transform, "pnlIsComplete").gameObject;

                        ///Your quests item assign here
                        qe.GetComponent<UIDragPanelContents>().draggablePanel = guiDraggablePanel;

                        // The row for the current quest (and any past the list) hides the
                        // completed panel; rows before it keep the panel showing, marking them
                        // complete.
                        if (i >= curID)
                        {
                            lblIsComplete.SetActive(false);
                        }
                        lblTitle.GetComponent<UILabel>().text = quests[i].title;
                        lblDescr.GetComponent<UILabel>().text = quests[i].description;
                        lblCond.GetComponent<UILabel>().text = GetQuestsConditionString(quests[i].qName);
                        lblReward.GetComponent<UILabel>().text = GetQuestsRewardString(quests[i].qName);
                    }

                }
                else
                {
                    //DONT DO ANYTHING
                }
            }
        }


        // Asks the grid to lay out the newly added rows.
        guiQuestsGrid.repositionNow = true;

    }
    /// <summary>
    /// Builds reward text section by section, skipping empty sections; e.g. 50 coins and 2 of one
    /// trinket give "Receive: Coins: 50. Trinkets: 2 &lt;plural trinket name&gt;. ".
    /// </summary>
    public string GetQuestsRewardString(Utils.QuestName qName)
    {
        QuestsItem questItem = GetQuestItemByNameID(qName);
        string retCond = "Receive: ";

        if (questItem.rewards.coins > 0)
        {
            retCond = retCond + "Coins: " + questItem.rewards.coins.ToString() + ". ";
        }
        if (questItem.rewards.trinkets.Length > 0)
        {
            retCond += "Trinkets: ";
            for (int i = 0; i < questItem.rewards.trinkets.Length; i++)
            {
                int trinketAmount = questItem.rewards.trinkets[i].amountOfTrinkets;
                bool isPlural = false;
                // Plural names are used only for amounts above 1, so 0 and 1 both take the
                // singular form.
                if (trinketAmount > 1)
                {
                    isPlural = true;
                }

                retCond = retCond + questItem.rewards.trinkets[i].amountOfTrinkets.ToString() + " " + Utils.GetTrinketDisplayName(questItem.rewards.trinkets[i].trinket, isPlural);
                // A comma goes between entries but not after the last one, and each section ends
                // with ". ".
                if (i < questItem.rewards.trinkets.Length - 1)
                {
                    retCond += ", ";
                }
            }
            retCond += ". ";

        }

        if (questItem.rewards.potions.Length > 0)
        {
            retCond += "Potions: ";

            for (int i = 0; i < questItem.rewards.potions.Length; i++)
            {

                int potionAmount = questItem.rewards.potions[i].amountOfPotions;

                bool isPlural = false;

                if (potionAmount > 1)
                {
                    isPlural = true;
                }

                retCond = retCond + questItem.rewards.potions[i].amountOfPotions.ToString() + " " + Utils.GetPotionName(questItem.rewards.potions[i].potion, isPlural);

                if (i < questItem.rewards.potions.Length - 1)
                {
                    retCond += ", ";
                }
            }
            retCond += ". ";
        }

        if (questItem.rewards.skills.Length > 0)
        {

            retCond += "Get Skills: ";

            for (int i = 0; i < questItem.rewards.skills.Length; i++)
            {


                // Skill amounts are floats, so they print using float formatting, e.g. 1.5 shows
                // as "1.5".
                float skillAmount = questItem.rewards.skills[i].amountOfSkill;



                retCond = retCond + skillAmount.ToString() + " " + Utils.GetSkillItemName(questItem.rewards.skills[i].skillName);


                if (i < questItem.rewards.skills.Length - 1)
                {
                    retCond += ", ";
                }
            }
            retCond += ". ";
        }

        return retCond;
    }

    /// <summary>
    /// Builds requirement text the same way as the reward text, prefixed "Requires: " and with a
    /// "Have Skills: " section.
    /// </summary>
    public string GetQuestsConditionString(Utils.QuestName qName)
    {
        QuestsItem questItem = GetQuestItemByNameID(qName);
        string retCond = "Requires: ";

        // Zero coins adds no coin section, so a quest needing only items reads "Requires:
        // Trinkets: ...".
        if (questItem.conditions.coins > 0)
        {
            retCond = retCond + "Coins: " + questItem.conditions.coins.ToString() + ". ";
        }
        if (questItem.conditions.trinkets.Length > 0)
        {
            retCond += "Trinkets: ";
            for (int i = 0; i < questItem.conditions.trinkets.Length; i++)
            {
                int trinketAmount = questItem.conditions.trinkets[i].amountOfTrinkets;
                bool isPlural = false;
                if (trinketAmount > 1)
                {
                    isPlural = true;
                }

                retCond = retCond + questItem.conditions.trinkets[i].amountOfTrinkets.ToString() + " " + Utils.GetTrinketDisplayName(questItem.conditions.trinkets[i].trinket, isPlural);
                if (i < questItem.conditions.trinkets.Length - 1)
                {
                    retCond += ", ";
                }
            }
            retCond += ". ";

        }

        if (questItem.conditions.potions.Length > 0)
        {
            retCond += "Potions: ";

            for (int i = 0; i < questItem.conditions.potions.Length; i++)
            {

                int potionAmount = questItem.conditions.potions[i].amountOfPotions;

                bool isPlural = false;

                if (potionAmount > 1)
                {
                    isPlural = true;
                }

                retCond = retCond + potionAmount.ToString() + " " + Utils.GetPotionName(questItem.conditions.potions[i].potion, isPlural);

                if (i < questItem.conditions.potions.Length - 1)
                {
                    retCond += ", ";
                }
            }
            retCond += ". ";
        }

        if (questItem.conditions.skills.Length > 0)
        {

            retCond += "Have Skills: ";

            for (int i = 0; i < questItem.conditions.skills.Length; i++)
            {


                float skillAmount = questItem.conditions.skills[i].amountOfSkill;

                retCond = retCond + skillAmount.ToString() + " " + Utils.GetSkillItemName(questItem.conditions.skills[i].skillName);


                if (i < questItem.conditions.skills.Length - 1)
                {
                    retCond += ", ";
                }
            }
            retCond += ". ";
        }

        return retCond;

    }

    /// <summary>
    /// Returns the first quest with that name, or null when none matches.
    /// </summary>
    public QuestsItem GetQuestItemByNameID(Utils.QuestName qName)
    {
        return quests.Where(i => i.qName == qName).FirstOrDefault();
    }

}

/*
 * Keeps each achievement's unlocked flag, unlock count and earned date in PlayerPrefs, and mirrors
 * that state onto each item's UI. Keys join the current player ID, the achievement name and a
 * suffix. UnlockAchievement finds the item by name and hands it to ProcessUnlockAchievement. An
 * item already earned only has its count raised; a new one gets status, count and date saved, a
 * queued pop-up and its reward. After each ordinary unlock the manager checks whether every other
 * item is earned and, if so, unlocks YETIPOTION as the final one. A shared flag lets one pop-up
 * play at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AchievementManager : MonoBehaviour
{
   
   
    public Color lockedColor = Color.white;
    public Color unlockedColor = Color.white;
    /// <summary>
    /// Lookups by name scan this array and return the first match, and the final-achievement check
    /// counts the unlocked entries in it.
    /// </summary>
    public AchievementItem[] achievements;
    public GameObject achievementFX;
    /// <summary>
    /// A single display item is reused for every pop-up, and its labels and sprite are overwritten
    /// from the achievement being shown.
    /// </summary>
    public AchievementItem achievementAnimator;   
    public RandomAudioGenerator audioSFX;
    /// <summary>
    /// Set when a pop-up starts and cleared by ResetAchievementBox eight seconds later; queued
    /// animations wait while it is true.
    /// </summary>
    public bool isShowingAchievement;

    public enum REWARDTYPE
    {
        COINS, SPEEDBOOSTS, HEALTHPACKS, ANTIGRAVITYPOTION, FROSTPOTION, SLICKPOTION, STINKPOTION, RAINBALLPOTION, YETIPOTION
    }

    /// <summary>
    /// Gives the text shown after a reward amount, e.g. amount 3 with FROSTPOTION reads "3 Frost
    /// Potions". An unmatched value returns NoName.
    /// </summary>
    public static string GetRewardName(REWARDTYPE rType)
    {
        switch (rType)
        {
            case REWARDTYPE.COINS:
                return "Coins";
                
            case REWARDTYPE.SPEEDBOOSTS:
                return "Speed Potions";
                

            case REWARDTYPE.HEALTHPACKS:
                return "Health Potions";
                

            case REWARDTYPE.ANTIGRAVITYPOTION:
                return "Anti Gravity Potions";

            case REWARDTYPE.FROSTPOTION:
                return "Frost Potions";
               
            case REWARDTYPE.SLICKPOTION:
                return "Slick Potions";
                
            case REWARDTYPE.STINKPOTION:
                return "Stink Potions";
                
            case REWARDTYPE.RAINBALLPOTION:
                return "Rain Balls Potions";
                

            case REWARDTYPE.YETIPOTION:
                return "Yeti Potion Unlocked";
               
            default:
                return "NoName";
                
        }
    }

    /// <summary>
    /// Runs in Awake, so the list shows the current player's saved state before any Start method
    /// runs.
    /// </summary>
    void Awake()
    {
        ConfigureAchievementsOnStartup();
    }

    void ConfigureAchievementsOnStartup()
    {
        foreach (AchievementItem a in achievements)
        {
            a.lblTitle.GetComponent<UILabel>().text = Utils.GetAchievementName(a.achievementName);
            a.lblReward.GetComponent<UILabel>().text = a.rewardAmount.ToString().ToUpper() + " " + GetRewardName(a.rewardType);

            // The saved status flag, not the item's isUnlocked field, decides which look is
            // applied. The chosen setter then brings isUnlocked in line with it.
            if (GetAchievementStatus(a))
            {
                SetAchievementUnlocked(a);
            }
            else
            {
                SetAchievementLocked(a);
            }
        }
    }

    /// <summary>
    /// Shows the item as not yet earned and clears isUnlocked. PlayerPrefs is left untouched, so
    /// saved state stays as it is.
    /// </summary>
    public void SetAchievementLocked(AchievementItem ach)
    {
        ach.lblDate.GetComponent<UILabel>().text = "LOCKED";
        ach.lblDateBg.GetComponent<UISprite>().color = lockedColor;
        ach.bgUnlockedAmount.GetComponent<UISprite>().color = lockedColor;
        ach.lblDate.GetComponent<UILabel>().color = Color.white;
        ach.bg.GetComponent<UISprite>().color = lockedColor;
        ach.lblDescription.GetComponent<UILabel>().text = ach.descriptionUnearned;
        ach.lblUnlockedAmount.GetComponent<UILabel>().text = "0";
        ach.isUnlocked = false;
    }

    /// <summary>
    /// Marks the item unlocked in memory and fills the date and count labels from PlayerPrefs. The
    /// date reads month.day.year with no leading zeros, so month 3 and day 7 give "3.7." and then
    /// the year.
    /// </summary>
    public void SetAchievementUnlocked(AchievementItem ach)
    {
        ach.isUnlocked = true;

        DateTime d = GetAchievementDate(ach);

       
        ach.lblDate.GetComponent<UILabel>().text = "EARNED: " + d.Month + "." + d.Day + "." + d.Year;

        ach.lblDateBg.GetComponent<UISprite>().color = unlockedColor;
        ach.bgUnlockedAmount.GetComponent<UISprite>().color = unlockedColor;
        ach.lblDate.GetComponent<UILabel>().color = Color.black;
        ach.bg.GetComponent<UISprite>().color = unlockedColor;
        ach.lblDescription.GetComponent<UILabel>().text = ach.descriptionEarned;
        ach.lblUnlockedAmount.GetComponent<UILabel>().text = GetAchievementCount(ach).ToString();
    }

    /// <summary>
    /// Clears saved state only for an achievement that is currently earned, setting the count to -1
    /// and the status flag to false. The item's labels and isUnlocked field stay as they are until
    /// the next refresh.
    /// </summary>
    public void ProcessLockAchievement(AchievementItem ach)
    {
        if (GetAchievementStatus(ach))
        {
            //reset the status
            PlayerPrefs.SetInt(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_count", -1);
            PlayerPrefsX.SetBool(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "achievement", false);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// An item already earned only gains one on its count and refreshes its labels. It gets no
    /// animation, reward or stat submission.
    /// </summary>
    public void ProcessUnlockAchievement(AchievementItem ach)
    {
        if (GetAchievementStatus(ach))  //Gets current status
        {         
            //Check it out
            AddAchievementCount(ach, 0);
            SetAchievementUnlocked(ach);            
        }
        else
        {//UNLOCK IT!
            // Count is set to 0 and then incremented, so a first unlock stores 1.
            PlayerPrefs.SetInt(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_count", 0);
            // Status and date are saved before SetAchievementUnlocked runs, because that method
            // reads the date back from PlayerPrefs to build its label.
            SetAchievementStatus(ach, true);
            AddAchievementCount(ach, 0);
            SetAchievementDate(ach, DateTime.Now);
            SetAchievementUnlocked(ach);            
            // The animation is queued as a coroutine, so the reward and stat submission below run
            // in this same frame. If another pop-up is still showing, they happen before this one
            // appears.
            StartCoroutine(WaitToPlayAchievementAnimation(ach));
            ProcessAchievementReward(ach);
           
            GameManager.GetStatSubmissionHandler().UnlockAchievement(ach.achievementName);
        }
    }

    public void SetAchievementStatus(AchievementItem ach, bool state)
    {
      

        if (state){
            PlayerPrefsX.SetBool(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "achievement", true);
        }else {
            PlayerPrefsX.SetBool(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "achievement", false);
        }
       
    }

    public bool GetAchievementStatus(AchievementItem ach)
    {
        // Returns false when no flag has been saved for this player and achievement.
        return PlayerPrefsX.GetBool(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "achievement", false);
    }

    public int GetAchievementCount(AchievementItem ach)
    {       

        // Returns 0 when no count is saved, and -1 after ProcessLockAchievement.
        return PlayerPrefs.GetInt(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_count");
    }

    /// <summary>
    /// Reads the saved count, adds one, writes it back and saves PlayerPrefs. A missing count is
    /// read as 0 and becomes 1.
    /// </summary>
    public void AddAchievementCount(AchievementItem ach, int amount = 0)
    {
        int tmpcnt = PlayerPrefs.GetInt(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_count");
        tmpcnt++;

        PlayerPrefs.SetInt(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_count", tmpcnt);
        PlayerPrefs.Save();        
    }

    public void SetAchievementDate(AchievementItem ach, DateTime timeAchieved)
    {
        // The date is stored as a short date string in the current culture's format, which
        // GetAchievementDate parses back.
        PlayerPrefs.SetString(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_dateAchieved", timeAchieved.ToShortDateString());
        PlayerPrefs.Save();
    }

    public DateTime GetAchievementDate(AchievementItem ach)
    {
        if (PlayerPrefs.HasKey(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_dateAchieved"))
        {
            PlayerPrefs.SetString(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_dateAchieved", PlayerPrefs.GetString(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_dateAchieved"));
        }
        DateTime d;
        // When no date is saved, the current date's short string is parsed instead, so an item
        // without a stored date shows today. If parsing fails, d keeps its default DateTime value.
        DateTime.TryParse(PlayerPrefs.GetString(Utils.GetCurrentPlayerID().ToString() + ach.achievementName.ToString() + "_dateAchieved", DateTime.Now.ToShortDateString()), out d);
        return d;
    }

    /// <summary>
    /// Scans the array and returns the first item with the given name, or null when none matches.
    /// </summary>
    public AchievementItem GetAchievementByName(Utils.ACHIEVEMENTNAMES achievementName)
    {
        foreach (AchievementItem a in achievements)
        {
            if (a.achievementName == achievementName)
            {
                return a;
            }
        }
        return null;
    }

    public void LockAchievement(Utils.ACHIEVEMENTNAMES achievementName)
    {
        AchievementItem ach = GetAchievementByName(achievementName);        

        if (ach == null)
        {
            Debug.Log("OMG A NULL VALUE FROM " + achievementName.ToString());
        }
        else
        {
            ProcessLockAchievement(ach);
        }
    }

    /// <summary>
    /// Every found item shows the achievements tooltip for five seconds before it is processed,
    /// even one already earned.
    /// </summary>
    public void UnlockAchievement(Utils.ACHIEVEMENTNAMES achievementName, bool isFinalAchievement = false)
    {
        AchievementItem ach = GetAchievementByName(achievementName);       

        if (ach == null)
        {
            Debug.Log("OMG A NULL VALUE FROM " + achievementName.ToString());
        }
        else
        {
            GameManager.GetToolTipHandler().ShowToolTip(ToolTipHandler.TOOLTIPNAME.ACHIEVEMENTS, 5.0f, false);
            ProcessUnlockAchievement(ach);
            // Passing true for the final achievement skips the completeness check. This stops
            // CheckAllAchievementsComplete from calling back into itself through this method.
            if (!isFinalAchievement)
            {
                CheckAllAchievementsComplete();
            }
            
        }
    }

    void CheckAllAchievementsComplete()
    {
        // The check runs only while the YETIPOTION item is still locked, so the final unlock
        // cannot be triggered again once it is held in memory.
        if (!GetAchievementByName(Utils.ACHIEVEMENTNAMES.YETIPOTION).isUnlocked)
        {
            int unlockCounter = 0;
            foreach (AchievementItem a in achievements)
            {
                if (a.isUnlocked)
                {
                    unlockCounter++;
                }
            }
            // Counts every unlocked item. With 20 items, 19 unlocked ones meet the Length - 1
            // threshold, because the one left over is YETIPOTION, which is locked at this point.
            if (unlockCounter >= achievements.Length - 1)
            {  //minus the one because of the achievement we are checking                
                Debug.Log("Yeti Unlocked");
                GameManager.GetStatSubmissionHandler().SubAch_AllAchievementsComplete();
                // ProcessAchievementReward has no case for YETIPOTION, and the potion display is
                // refreshed after this unlock.
                UnlockAchievement(Utils.ACHIEVEMENTNAMES.YETIPOTION, true);
                GameManager.GetGameUI().RefreshPotions();
            }
        }
    }

    /// <summary>
    /// Adds the reward amount to coins or to the matching potion count, and refreshes the potion UI
    /// after potion rewards. Reward types with no case grant nothing here.
    /// </summary>
    public void ProcessAchievementReward(AchievementItem ach)
    {
        switch (ach.rewardType)
        {
            case REWARDTYPE.COINS:
                CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, ach.rewardAmount, true);
                break;

            case REWARDTYPE.SPEEDBOOSTS:
                Utils.AddToPotionCount(Utils.PotionNames.SPEEDPOTION, ach.rewardAmount);
                 GameManager.GetGameUI().RefreshPotions();
                break;

            case REWARDTYPE.HEALTHPACKS:
                Utils.AddToPotionCount(Utils.PotionNames.HEALTHPOTION, ach.rewardAmount);
                 GameManager.GetGameUI().RefreshPotions();            
                break;

            case REWARDTYPE.ANTIGRAVITYPOTION:
                Utils.AddToPotionCount(Utils.PotionNames.ANTIGRAVITYPOTION, ach.rewardAmount);
                 GameManager.GetGameUI().RefreshPotions();
                break;

            case REWARDTYPE.FROSTPOTION:
                Utils.AddToPotionCount(Utils.PotionNames.FROSTPOTION, ach.rewardAmount);
                GameManager.GetGameUI().RefreshPotions();
                break;

            case REWARDTYPE.SLICKPOTION:
                Utils.AddToPotionCount(Utils.PotionNames.SLICKPOTION, ach.rewardAmount);
                 GameManager.GetGameUI().RefreshPotions();
                break;

            case REWARDTYPE.STINKPOTION:
                Utils.AddToPotionCount(Utils.PotionNames.STINKPOTION, ach.rewardAmount);
                 GameManager.GetGameUI().RefreshPotions();
                break;

            case REWARDTYPE.RAINBALLPOTION:
                Utils.AddToPotionCount(Utils.PotionNames.RAINBALLPOTION, ach.rewardAmount);
                GameManager.GetGameUI().RefreshPotions();
                break;           
        }
    }

    /// <summary>
    /// Waits frame by frame until no pop-up is showing, then claims the flag before playing, so
    /// queued achievements appear one after another.
    /// </summary>
    IEnumerator WaitToPlayAchievementAnimation(AchievementItem ach)
    {
        while (isShowingAchievement)
        {
            yield return null;
        }
        isShowingAchievement = true;       
        PlayAchievementAnimation(ach);
    }

    public void PlayAchievementAnimation(AchievementItem ach)
    {
        if (ach != null)
        {
            if (!GameManager.GetAudioAchievementSong().isPlaying)
            {
                GameManager.GetAudioAchievementSong().Play();
            }
            audioSFX.PlayAudioSpecific(true, 4, 1f, 1f, false, 1f, 1f);

            achievementAnimator.achievementContainer.SetActive(true);
            achievementAnimator.lblTitle.GetComponent<UILabel>().text = Utils.GetAchievementName(ach.achievementName);
            achievementAnimator.lblDescription.GetComponent<UILabel>().text = ach.descriptionEarned;
            achievementAnimator.sprite.GetComponent<UISprite>().spriteName = ach.sprite.GetComponent<UISprite>().spriteName;
            achievementAnimator.lblReward.GetComponent<UILabel>().text = ach.rewardAmount.ToString() + " " + GetRewardName(ach.rewardType);
            // The container starts at zero position and scale, and the tweens reset and enabled
            // below animate it in from there.
            achievementAnimator.achievementContainer.transform.localPosition = Vector3.zero;
            achievementAnimator.achievementContainer.transform.localScale = Vector3.zero;
            
            // On the mobile platform the achievementFX scale tween is neither reset nor enabled,
            // though ResetAchievementBox still disables it.
            if (Utils.GetKonPlatformBasic() != Utils.KONPlatformBasic.MOBILE)
            {
                achievementFX.GetComponent<TweenScale>().Reset();
            }

            achievementAnimator.achievementContainer.GetComponent<TweenAlpha>().Reset();
            achievementAnimator.achievementContainer.GetComponent<TweenScale>().Reset();
            achievementAnimator.achievementContainer.GetComponent<TweenPosition>().Reset();

            

            if (Utils.GetKonPlatformBasic() != Utils.KONPlatformBasic.MOBILE) {
                achievementFX.GetComponent<TweenScale>().enabled = true;
            }
            achievementAnimator.achievementContainer.GetComponent<TweenScale>().enabled = true;
            achievementAnimator.achievementContainer.GetComponent<TweenAlpha>().enabled = true;
            achievementAnimator.achievementContainer.GetComponent<TweenPosition>().enabled = true;


        }
        else {
            Debug.Log("****************ACH was null ***************");
        }

        // The reset coroutine starts even when ach is null, so the flag set by the caller is still
        // cleared after eight seconds.
        StartCoroutine(ResetAchievementBox());
    }

    /// <summary>
    /// Eight seconds after a pop-up starts, this disables its tweens, hides the container and
    /// releases isShowingAchievement for the next queued pop-up.
    /// </summary>
    IEnumerator ResetAchievementBox()
    {
        yield return new WaitForSeconds(8.0f);       
        achievementFX.GetComponent<TweenScale>().enabled = false;
        achievementAnimator.achievementContainer.GetComponent<TweenScale>().enabled = false;
        achievementAnimator.achievementContainer.GetComponent<TweenAlpha>().enabled = false;
        achievementAnimator.achievementContainer.GetComponent<TweenPosition>().enabled = false;
        achievementAnimator.achievementContainer.SetActive(false);
        isShowingAchievement = false;
    }
}

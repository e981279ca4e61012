/*
 * Holds the inspector-set data for one achievement, such as its reward type and amount. It also
 * holds the UI objects that AchievementManager fills in to show the title, description, reward,
 * earned date and unlock count.
 */
using UnityEngine;
using System;

public class AchievementItem : MonoBehaviour {
   
    public Utils.ACHIEVEMENTNAMES achievementName;
    public string descriptionEarned;
    public string descriptionUnearned;
    public AchievementManager.REWARDTYPE rewardType;
    public int rewardAmount = 1;
    public DateTime dateAchieved;
    public int timesAchieved;
    public bool isUnlocked;
    public GameObject achievementContainer;
    public GameObject lblTitle;
    public GameObject lblDescription;
    public GameObject lblReward;
    public GameObject lblDate;
    public GameObject lblDateBg;
    public GameObject lblUnlockedAmount;
    public GameObject sprite;
    public GameObject bg;
    public GameObject bgUnlockedAmount;
    
}

/*
 * Times how long the player stays in a trigger tagged InTheZone. On leaving, it unlocks up to
 * three timed achievements and shows entry and drop-out messages. The entry time is written on
 * enter and read on exit, so the two callbacks share that field.
 */
using UnityEngine;

public class AchievementInTheZone : MonoBehaviour
{
    public float timeInTheZone;
    public float timeEnteredTheZone;
    /// <summary>
    /// These flags are per instance and are never saved. They stop a tier from unlocking again on
    /// later exits, and a new instance starts with all three false.
    /// </summary>
    public bool gotZone1;
    public bool gotZone2;
    public bool gotZone3;
    

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "InTheZone")
        {
            // Each entry sets the start time, so the measured span runs from the last entry.
            timeEnteredTheZone = Time.time;
            GameManager.GetMsgDisplayBonus().DisplayMessage("In the Zone", Utils.MESSAGESTYLEBONUS.NONE, string.Empty);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "InTheZone")
        {
            // Awards are skipped when no movement component is found or the player is dying, but
            // the drop-out message below still shows.
            if (GameManager.GetPlayerMovement() != null)
            {
                if (!GameManager.GetPlayerMovement().isDying)
                {
                    // Elapsed seconds since the entry, e.g. entered at 100 and left at 430
                    // gives 330, which passes the 60 and 300 thresholds but not 600.
                    timeInTheZone = Time.time - timeEnteredTheZone;                    
                    // The three checks are independent, so one long stay can unlock all tiers at
                    // once. Each uses strict greater-than, so exactly 60 seconds does not count.
                    if (Time.time - timeEnteredTheZone > 60 && !gotZone1)
                    {
                        gotZone1 = true;
                        GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.ZONETIME1, false);
                    }
                    if(Time.time - timeEnteredTheZone > 300 && !gotZone2)
                    {
                        gotZone2 = true;
                        GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.ZONETIME5, false);
                    }
                    if(Time.time - timeEnteredTheZone > 600 && !gotZone3)
                    {
                        gotZone3 = true;
                        GameManager.GetAchievementManager().UnlockAchievement(Utils.ACHIEVEMENTNAMES.ZONETIME10, false);
                    }
                }
            }

            GameManager.GetMsgDisplayBonus().DisplayMessage("Zone Drop Out", Utils.MESSAGESTYLEBONUS.NONE, string.Empty);
        }
    }
}

/*
 * Fills a results panel of UILabel texts with player statistics each time its object is enabled,
 * and shows or hides two new-record badges from flags on a StatisticsHandler. Awake finds that
 * handler by object name; on the first activation Awake runs before OnEnable, so the handler is
 * set before DisplayStatsOnDeath reads it. Two time stats are converted from milliseconds to
 * seconds, and the four collectible counts are summed into a total. Each display also passes the
 * level-record distance to the stat submission handler, and OnPress_GameOver hides the panel so
 * the next activation repeats the whole refresh.
 */
using UnityEngine;
using System;

public class GuiStatWindow : MonoBehaviour
{
    public StatisticsHandler statHandler;

    public GameObject lblTopSpeedRecord;
    public GameObject lblBestHangTime;

    public GameObject lblTopSpeedRecord_NewRecordSet;
    public GameObject lblBestHangTime_NewRecordSet;

    public GameObject lblHealthPotionsUsed;
    public GameObject lblSpeedBoostsUsed;
    public GameObject lblCoinsCollected;
    public GameObject lblBonusCoinsCollected;
    public GameObject lblDistanceTraveled;

    public GameObject lblCollectiblesCommon;
    public GameObject lblCollectiblesUncommon;
    public GameObject lblCollectiblesRare;
    public GameObject lblCollectiblesLegendary;
    public GameObject lblCollectiblesTotal;

    public GameObject lblDamageTaken;

    public GameObject lblLevelRecord_TotalDamage;
    public GameObject lblLevelRecord_TopSpeedsBeaten;
    public GameObject lblLevelRecord_BestHangTimesBeaten;
    public GameObject lblLevelRecord_CoinsCollected;
    public GameObject lblLevelRecord_BonusCoinsCollected;
    public GameObject lblLevelRecord_SpeedBoostsUsed;
    public GameObject lblLevelRecord_HealthPotionsUsed;
    public GameObject lblLevelRecord_DistanceTraveled;


    void Awake()
    {
        // Looks the handler up by the exact object name "StatisticsHandler"; renaming that scene
        // object breaks this lookup.
        statHandler = GameObject.Find("StatisticsHandler").GetComponent<StatisticsHandler>();
    }

    /// <summary>
    /// Runs on every activation, so the labels always reflect the stats at the moment the panel
    /// opens.
    /// </summary>
    void OnEnable()
    {
        DisplayStatsOnDeath();
    }

    public void DisplayStatsOnDeath()
    {
        // Each badge shows exactly when its flag is set, so none stays from an earlier opening.
        lblBestHangTime_NewRecordSet.SetActive(statHandler.isNewHangTimeRecord);

        lblTopSpeedRecord_NewRecordSet.SetActive(statHandler.isNewSpeedRecord);

        // Reused for both time stats, because the out parameter gives it a new value on each
        // TryParse.
        double statMilliseconds = 0d;

        // SpeedTime
        double.TryParse(Utils.GetPlayerStat(Utils.PSTATS.TOPSPEEDRECORD).ToString(), out statMilliseconds);
        // TotalSeconds of a millisecond span, e.g. 1500 becomes 1.5 and the label shows "1.5".
        lblTopSpeedRecord.GetComponent<UILabel>().text = TimeSpan.FromMilliseconds(statMilliseconds).TotalSeconds.ToString();

        // HangTime
        double.TryParse(Utils.GetPlayerStat(Utils.PSTATS.BESTHANGTIME).ToString(), out statMilliseconds);
        lblBestHangTime.GetComponent<UILabel>().text = TimeSpan.FromMilliseconds(statMilliseconds).TotalSeconds.ToString();


        lblHealthPotionsUsed.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.HEALTHPOTIONSUSED).ToString();
        lblSpeedBoostsUsed.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.SPEEDBOOSTSUSED).ToString();

        lblCoinsCollected.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.COINSCOLLECTED).ToString();
        lblBonusCoinsCollected.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.BONUSCOINSCOLLECTED).ToString();
        lblDistanceTraveled.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.DISTANCETRAVELED).ToString();

        lblCollectiblesCommon.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESCOMMON).ToString();
        lblCollectiblesUncommon.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESUNCOMMON).ToString();
        lblCollectiblesRare.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESRARE).ToString();
        lblCollectiblesLegendary.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESLEGENDARY).ToString();

        // Reads each collectible stat a second time instead of reusing the label texts; the four
        // values are added and stored in an Int32.
        Int32 total =
            Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESCOMMON) +
            Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESUNCOMMON) +
            Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESRARE) +
            Utils.GetPlayerStat(Utils.PSTATS.COLLECTIBLESLEGENDARY);
        lblCollectiblesTotal.GetComponent<UILabel>().text = total.ToString();

        lblDamageTaken.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.DAMAGETAKEN).ToString();


        // Level Records
        lblLevelRecord_TotalDamage.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_TOTALDAMAGE).ToString();
        lblLevelRecord_TopSpeedsBeaten.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_TOPSPEEDSBEATEN).ToString();
        lblLevelRecord_BestHangTimesBeaten.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_BESTHANGTIMESBEATEN).ToString();
        lblLevelRecord_CoinsCollected.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_COINSCOLLECTED).ToString();
        lblLevelRecord_BonusCoinsCollected.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_BONUSCOINSCOLLECTED).ToString();
        lblLevelRecord_SpeedBoostsUsed.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_SPEEDBOOSTSUSED).ToString();
        lblLevelRecord_HealthPotionsUsed.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_HEALTHPOTIONSUSED).ToString();
        lblLevelRecord_DistanceTraveled.GetComponent<UILabel>().text = Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_DISTANCETRAVELED).ToString();

        // Submits the distance on every display, so each reopening of the panel sends the value
        // again.
        GameManager.GetStatSubmissionHandler().SubStat_DistanceTravelled(Utils.GetPlayerStat(Utils.PSTATS.LEVELRECORD_DISTANCETRAVELED));
    }

    public void OnPress_GameOver()
    {
        // Deactivating here means the next SetActive(true) fires OnEnable and refreshes every
        // label.
        this.gameObject.SetActive(false);
    }
}

/*
 * Shows a random tip or quote in a label, with the choice depending on platform. On start,
 * platforms other than web hide the next-tip button and the web note. Each pick adds the
 * platform's quotes plus the common ones to the list and shows one at random.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuotesFromPlayers : MonoBehaviour
{
    public UILabel lblShow;
    public GameObject btnNextQuote;
    public GameObject lblWebPlayerExperience;


    /// <summary>
    /// Filled by PickQuote; every call appends the same set again, so each quote keeps an equal
    /// chance.
    /// </summary>
    readonly List<string> lstQuotes = new List<string>();

    void Start()
    {
        if (Utils.GetKonPlatformBasic() != Utils.KONPlatformBasic.WEB)
        {
            btnNextQuote.SetActive(false);
            lblWebPlayerExperience.SetActive(false);
        }
        PickQuote();
    }

    void PickQuote()
    {
        // NOTE Try to keep these a 125 characters or less (2 lines)

        lstQuotes.Add("Just try going 500 speed...\r\nI dare you.");

        // MOBILE
        if (Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.MOBILE)
        {
            lstQuotes.Add("Calibration off? From the main menu, select Calibrate.");
        }

        // The web-only quotes also appear when running in the Windows editor.
        if (Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.WEB || Application.platform == RuntimePlatform.WindowsEditor)
        {
            lstQuotes.Add("Want to play on Linux?  We have released a free download of the full HD version for you to play located at http://www.indiedb.com/games/down-hill-omg");
            lstQuotes.Add("Did you know you can download Downhill OMG 2 for free on your mobile or tablet?");
            lstQuotes.Add("It's better to eat and live another day than to not eat.");
        }

        // ALL

        lstQuotes.Add("There's so much I want to tell you, but I leave you with only this ... \r\nPersevere.");
        lstQuotes.Add("How many fractures until you fall apart? Only hardcore players can answer this question.");
        lstQuotes.Add("Breaking bones is just a past time, it's not the game.");
        lstQuotes.Add("Yeti's start to kongregate the further down the hill you go.");
        lstQuotes.Add("Try landing on the back of your sled, facing downhill.");
      
        // Integer Random.Range leaves out the upper bound, so any index from 0 to Count - 1 can be
        // picked.
        lblShow.text = lstQuotes[Random.Range(0, lstQuotes.Count)];
    }

    public void OnClick_NextTip()
    {
        PickQuote();
    }

    void Update()
    {
    }
}

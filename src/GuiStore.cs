/*
 * Runs a coin store panel where coins buy speed boosts and health potions, with labels showing the
 * coin balance and how many of each booster are held. Awake starts a coroutine that waits for
 * GameManager to supply the player, then either adds testCoins to the balance or, when
 * wipeTestData is set, zeroes coins and both boosters. Opening the panel refreshes the labels and
 * pauses the game while in a level; outside a level it hides the use buttons instead. Closing it
 * unpauses through OnDisable. Each coin purchase checks the balance against a float cost, deducts
 * that cost as an Int32, adds the slot's quantity and refreshes every label.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;



public class GuiStore : MonoBehaviour
{
    public GameObject player;
    public PlayerMovement pMove;
    public InGameUIHandler guiInGame;
    public OrkHPBarHandler orkHP;
    public bool wipeTestData;


    public UILabel lblCoinCount;
    public UILabel lblHave_Slot1Count;
    public UILabel lblHave_Slot2Count;

    public UILabel lblNeed_Slot1Count;
    public UILabel lblNeed_Slot2Count;
    public UILabel lblNeed_Slot3Count;
    public UILabel lblNeed_Slot4Count;

    /// <summary>
    /// Booster quantities granted per purchase; at 0 a purchase takes coins but adds nothing unless
    /// the Inspector sets a value.
    /// </summary>
    public int qtySlot1 = 0;
    public int qtySlot2 = 0;
    public int qtySlot3 = 0;
    public int qtySlot4 = 0;

    public CoinStore_Item[] items;

    public string coinsHavePostFix = " Coins to Spend";
    public string coinsHavePreFix = String.Empty;
    public float slot1Cost        = 2000;
    public float slot2Cost        = 2000;
    public float slot3Cost        = .99f;
    public float slot4Cost        = 1.99f;

    public GameObject btnUseSlot1;
    public GameObject btnUseSlot2;
    
    public int testCoins = 5000;

    void Awake()
    {
        // Player references are filled in later by the coroutine, so pMove can still be null
        // during the first frames.
        StartCoroutine(AssignObjects());

        if (!wipeTestData)
        {
            if (testCoins > 0)
                CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, testCoins, true);

        }
        else
        {
            // Adding the negated current count brings the balance to zero, e.g. a balance of 300
            // gets -300.
            CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS), true);
            CoinStore.AddBooster(CoinStore.BOOSTERTYPE.SPEEDBOOST,   -CoinStore.GetBoosterCount(CoinStore.BOOSTERTYPE.SPEEDBOOST));
            CoinStore.AddBooster(CoinStore.BOOSTERTYPE.HEALTHPOTION, -CoinStore.GetBoosterCount(CoinStore.BOOSTERTYPE.HEALTHPOTION));

        }
    }
    private IEnumerator AssignObjects()
    {
        while (GameManager.GetPlayer() == null) yield return null;

        Debug.Log("Assigning Object");
        player = GameManager.GetPlayer();
        pMove = GameManager.GetPlayer().GetComponent<PlayerMovement>();
    }

    void OnEnable()
    {
        UpdateAllCounts();

        // Pauses only during a level; the matching unpause is in OnDisable under the same
        // condition.
        if (Singleton<GameManager>.Instance.isInGame)
            GameManager.GetPauseHandler().PauseGame(true);
        else
            DisableUseButtons();

        
    }

    void OnDisable()
    {
        if (Singleton<GameManager>.Instance.isInGame) GameManager.GetPauseHandler().PauseGame(false);
    }

    void DisableUseButtons()
    {
        btnUseSlot1.SetActive(false);
        btnUseSlot2.SetActive(false);
    }


    public void UpdateAllCounts()
    {
        UpdateCurrencyCount();
        UpdateBoosterCount();

        UpdateInGameGUICounts();


    }

    public void UpdateInGameGUICounts()
    {
        // The pMove check covers the period before AssignObjects has found the player.
        if (Singleton<GameManager>.Instance.isInGame && pMove)
        {
            // Passes the player's engine torque to the in-game UI as the current boost.
            guiInGame    .SetCurrentBoost(pMove.GetEngineTorque());    
        }
    }

    public void UpdateCurrencyCount()
    {
        // Prefix, count and postfix are joined, e.g. an empty prefix and 5000 coins give "5000
        // Coins to Spend".
        lblCoinCount.text = coinsHavePreFix + CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS) + coinsHavePostFix;
    }

    public void UpdateBoosterCount()
    {
        lblHave_Slot1Count.text = CoinStore.GetBoosterCount(CoinStore.BOOSTERTYPE.SPEEDBOOST).ToString();
        lblHave_Slot2Count.text = CoinStore.GetBoosterCount(CoinStore.BOOSTERTYPE.HEALTHPOTION).ToString();
    }

    private void OnClick_btnHave_Slot1() { }


    private void OnClick_btnBuySlot1()
    {
        // The int balance is compared with a float cost, so 2000 coins are enough for a cost of
        // 2000.
        if (CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS) >= slot1Cost)
        {
            // The cost is negated and then cast, which truncates toward zero: -2000f becomes
            // -2000, and a fractional cost such as -0.99f would become 0.
            CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, (Int32)(-slot1Cost), true);
            CoinStore.AddBooster(CoinStore.BOOSTERTYPE.SPEEDBOOST, qtySlot1);

            // Refreshes the coin, booster and in-game labels so they show the new balance at once.
            UpdateAllCounts();
        }
        else
        {
        }
             
    }
    private void OnClick_btnBuySlot2()
    {
        if (CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS) >= slot2Cost)
        {
            CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, (Int32)(-slot2Cost), true);
            CoinStore.AddBooster(CoinStore.BOOSTERTYPE.HEALTHPOTION, qtySlot2);
            UpdateAllCounts();
        }
        else
        {
        }
    }

    private void OnClick_btnBuySlot3()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if ((Int32)Singleton<GameManager>.Instance.merchant == (Int32)0)
            {
                if (Application.platform != RuntimePlatform.WindowsEditor)
                {
                }
            }
        }
        else
        {
            // On any platform other than Android, this adds 2 coins straight to the balance and
            // refreshes the labels.
            CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, (Int32)2, true);
            UpdateAllCounts();
            return;
        }
    }
        private void BuySlot3CallBack(string response)
        {

        }

    private void OnClick_btnBuySlot4()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if ((Int32)Singleton<GameManager>.Instance.merchant == (Int32)0)
            {
                if (Application.platform != RuntimePlatform.WindowsEditor)
                {
                }
            }
        }
        else
        {
            // Same as slot 3 except that it grants 5 coins.
            CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, (Int32)5, true);
            UpdateAllCounts();
            return;
        }
    } 
     

    private void OnClick_btnClose()
    {
        // Hiding the panel fires OnDisable, which unpauses the game if a level is running.
        this.gameObject.SetActive(false);
    }




}


/// <summary>
/// Serializable lets Unity show and save instances of this class in the Inspector; it pairs a panel
/// with a stored position.
/// </summary>
[Serializable]
public class GuiToHide
{
    public GameObject pnlToHide;
    public Vector3 storedPosition;
}

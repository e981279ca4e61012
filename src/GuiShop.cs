/*
 * Runs the in-game shop screen, where coins and collected trinkets are spent on potions, skill
 * upgrades and sleds. Enabling the object starts the shop music, pauses a running game and
 * refreshes every panel from the stores. Each purchase checks the price, deducts coins and any
 * trinkets, records the gain, plays sounds and then refreshes the coin and trinket labels plus the
 * panel that changed. Disabling the object sends the equipped sled and the boost levels bought
 * this visit to the player, refreshes the game UI and unpauses. The three tab panels are
 * exclusive: showing one hides the other two.
 */
using UnityEngine;

public class GuiShop : MonoBehaviour
{

	/// <summary>
	/// Tab content roots; only the pnl objects are switched on and off by the DisplayTp methods,
	/// and at most one of them is left active.
	/// </summary>
	public GameObject pnlPotions;
	public GameObject pnlSkills;
	public GameObject pnlVehicles;
	public GameObject tpPotions;
	public GameObject tpSkills;
	public GameObject tpVehicles;
	/// <summary>
	/// Holds a UILabel that RefreshCommonData looks up on each refresh to show the current coin
	/// balance.
	/// </summary>
	public GameObject lblCoinAmount;
	/// <summary>
	/// Shared help label for the skills tab; every skill help button overwrites its text, so only
	/// the last description clicked is shown.
	/// </summary>
	public GameObject lblShopHelp;
	/// <summary>
	/// Counts boost upgrades bought since the shop opened; OnDisable passes it to the player's
	/// movement component and then sets it back to zero.
	/// </summary>
	float newBoostAmount;
	
	#region Potions Panel Labels
	/// <summary>
	/// Potion price labels, filled with text that the potions handler formats, so the shop does no
	/// price formatting of its own.
	/// </summary>
	public UILabel lblCostPotionHealth;
	public UILabel lblCostPotionSpeed;
	public UILabel lblCostPotionAntiGravity;
	public UILabel lblCostPotionFrost;
	public UILabel lblCostPotionSlick;
	public UILabel lblCostPotionStink;
	public UILabel lblCostPotionYeti;
	public UILabel lblCostPotionRainball;

	/// <summary>
	/// Owned-count labels per potion, rewritten after each potion purchase from the stored counts.
	/// </summary>
	public UILabel lblCountPotionHealth;
	public UILabel lblCountPotionSpeed;
	public UILabel lblCountPotionAntiGravity;
	public UILabel lblCountPotionFrost;
	public UILabel lblCountPotionSlick;
	public UILabel lblCountPotionStink;
	public UILabel lblCountPotionYeti;
	public UILabel lblCountPotionRainball;

	/// <summary>
	/// Per-potion help text labels; each is filled only when its own help panel is opened.
	/// </summary>
	public UILabel lblHelpPotionHealth;
	public UILabel lblHelpPotionSpeed;
	public UILabel lblHelpPotionAntiGravity;
	public UILabel lblHelpPotionFrost;
	public UILabel lblHelpPotionSlick;
	public UILabel lblHelpPotionStink;
	public UILabel lblHelpPotionYeti;
	public UILabel lblHelpPotionRainball;

	/// <summary>
	/// Per-potion help panels, one for each label above, opened and closed by the
	/// OnClick_ShowHelpPotion and OnClick_HideHelpPotion handlers.
	/// </summary>
	public GameObject pnlHelpPotionHealth;
	public GameObject pnlHelpPotionSpeed;
	public GameObject pnlHelpPotionAntiGravity;
	public GameObject pnlHelpPotionFrost;
	public GameObject pnlHelpPotionSlick;
	public GameObject pnlHelpPotionStink;
	public GameObject pnlHelpPotionYeti;
	public GameObject pnlHelpPotionRainball;
	#endregion

	#region Skills Panel Labels
	/// <summary>
	/// Health and boost are shown as whole levels with a linear price, while the slider skills
	/// below are shown as fractions with a tiered price.
	/// </summary>
	public GameObject lblHealth;
	public GameObject lblHealth_Cost;
	public GameObject btnBuyHealth;
	
	public GameObject lblBoost;
	public GameObject lblBoost_Cost;
	public GameObject btnBuyBoost;
	
	/// <summary>
	/// Each slider skill has a slider that shows its level, a cost label, and a buy button that
	/// GetBuyButtonStatus may disable.
	/// </summary>
	public GameObject sliderAirBrakes;
	public GameObject lblAirBrakes_Cost;
	public GameObject btnBuyAirBrakes;
	
	public GameObject sliderCoinBoost;
	public GameObject lblCoinBoost_Cost;
	public GameObject btnBuyCoinBoost;
	
	public GameObject sliderMagnet;
	public GameObject lblMagnet_Cost;
	public GameObject btnBuyMagnet;
	
	public GameObject sliderBounce;
	public GameObject lblBounce_Cost;
	public GameObject btnBuyBounce;
	
	public GameObject sliderJump;
	public GameObject lblJump_Cost;
	public GameObject btnBuyJump;
	#endregion
	
	#region Vehicle Labels
	/// <summary>
	/// Sled cost labels; for an owned sled the cost text is replaced by vehicleOwnedText after the
	/// handler's price is written.
	/// </summary>
	public UILabel lblCostBaseSled;
	public UILabel lblCostBaseSledMarkII;
	public UILabel lblCostHammerHeadSled;
	public UILabel lblCostHammerHeadSledMarkII;
	public UILabel lblCostSkeletonSled;
	public UILabel lblCostRocketSled;
	public UILabel lblCostRocketSledMarkII;
	
	/// <summary>
	/// Sled button captions: "Buy", "Use" or "Riding", chosen by GetVehicleOwnedStatusButtonText.
	/// </summary>
	public UILabel lblBtnStatusBaseSled;
	public UILabel lblBtnStatusBaseSledMarkII;
	public UILabel lblBtnStatusHammerHeadSled;
	public UILabel lblBtnStatusHammerHeadSledMarkII;
	public UILabel lblBtnStatusSkeletonSled;
	public UILabel lblBtnStatusRocketSled;
	public UILabel lblBtnStatusRocketSledMarkII;
	#endregion
	
	#region Trinkets
	/// <summary>
	/// One help panel and label shared by all trinkets, so opening a second trinket's help replaces
	/// the first one's text.
	/// </summary>
	public UILabel lblHelpTrinkets;
	public GameObject pnlHelpTrinkets;
	
	/// <summary>
	/// Trinket count labels, refreshed together with the coin balance in RefreshCommonData.
	/// </summary>
	public UILabel lblColBigPot;
	public UILabel lblColDirtyHoe;
	public UILabel lblColGoldenBowl;
	public UILabel lblColMiniBed;
	public UILabel lblColOhBucket;
	public UILabel lblColGreenBook;
	public UILabel lblColSmokeyPot;
	public UILabel lblColSmellyStool;
	public UILabel lblColSnowMan;
	public UILabel lblColSaltySack;
	public UILabel lblColHeartShapedBox;
	public UILabel lblColHappyRock;
	public UILabel lblColBeachBall;
	public UILabel lblColSkinnyBobby;
	public UILabel lblColCoyoteCrusher;
	#endregion
	
	/// <summary>
	/// Public, so Unity serializes it and an Inspector value replaces this default.
	/// </summary>
	public string vehicleOwnedText = "You own this";

	/// <summary>
	/// Unity calls OnEnable before Start, so the refresh in that first OnEnable runs before the
	/// base sled is marked owned.
	/// </summary>
	void Start()
	{
		// Marks the starting sled as owned on every Start, so its button can show "Use" or
		// "Riding" rather than "Buy".
		Utils.SetVehicleOwned(Utils.VehicleNames.BASESLED, true);

		// Running OnEnable again refreshes every panel now that the base sled is marked owned; the
		// music and pause steps in it repeat as well.
		OnEnable();
	}

	/// <summary>
	/// Runs each time the shop object is activated, and also from Start, as shown above.
	/// </summary>
	void OnEnable()
	{
		// Reads the music volume on each activation, so a volume change made while the shop was
		// closed takes effect.
		audio.volume = GameManager.GetVolumeMusic();
		audio.Play();

		// The game is paused only when a run is in progress, so the shop can open from menus
		// without touching the pause state.
		if(Singleton<GameManager>.Instance.isInGame)
			GameManager.GetPauseHandler().PauseGame(true);
		
		// Refreshes every panel, including inactive tabs, so whichever tab is shown later already
		// holds current data.
		RefreshCommonData();
		RefreshDataVehicles();
		RefreshDataSkills();
		RefreshDataPotions();
	}
	
	/// <summary>
	/// Unity runs this when the shop object is deactivated, for example from OnClick_btnClose.
	/// </summary>
	void OnDisable()
	{
		audio.Stop();
		
		// The player may not exist, for instance when the shop was opened outside a run, so both
		// the player and its movement component are checked before use.
		if(GameManager.GetPlayer()!=null && GameManager.GetPlayer().GetComponent<PlayerMovement>()!=null)
		{
			//Send this off
			GameManager.GetPlayer().GetComponent<PlayerMovement>().
				RefreshShopChanges(Utils.GetEquippedVehicleName(), newBoostAmount);
		}

		// The game UI is told about shop changes before the game is unpaused, so it is updated
		// before play resumes.
		GameManager.GetGameUI().RefreshShopChanges();
		GameManager.GetPauseHandler().PauseGame(false);
		// Clears the counter after it has been sent, so the next visit starts counting from zero.
		newBoostAmount = 0.0f;
	}
	
	/// <summary>
	/// Called after every successful purchase, because both the coin balance and the trinket stock
	/// may have changed.
	/// </summary>
	public void RefreshCommonData()
	{
		// The coin label is stored as a GameObject, so its UILabel component is fetched on each
		// call.
		lblCoinAmount.GetComponent<UILabel>().text = CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS).ToString();

		lblColBigPot.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.ALITTLEPOT).ToString();
		lblColDirtyHoe.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE).ToString();
		lblColGoldenBowl.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.GOLDENBOWL).ToString();
		lblColMiniBed.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.MINIBED).ToString();
		lblColOhBucket.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.OHBUCKET).ToString();
		lblColGreenBook.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.THEGREENBOOK).ToString();
		lblColSmokeyPot.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.SMOKYPOT).ToString();
		lblColSmellyStool.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.SMELLYSTOOL).ToString();
		lblColSnowMan.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.SNOWMAN).ToString();
		lblColSaltySack.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.SALTYSACK).ToString();
		lblColHeartShapedBox.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX).ToString();
		lblColHappyRock.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.HAPPYROCK).ToString();
		lblColBeachBall.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.BEACHBALL).ToString();
		lblColSkinnyBobby.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.SKINNYBOBBY).ToString();
		lblColCoyoteCrusher.text = Utils.GetTrinketCount(Utils.COLLECTIBLEITEMNAMES.COYOTECRUSHER).ToString();
	}
	
	/// <summary>
	/// Failure feedback for any purchase that is short of coins or trinkets; the amount argument
	/// plays no part in the result.
	/// </summary>
	public void DoNotEnoughMoney(int amount)
	{
		// Checking IsPlaying first means rapid repeated clicks do not stack copies of the failure
		// sound.
		if(!GameManager.GetAudioSFX().IsPlaying ()) {
			GameManager.GetAudioSFX().PlayAudioSpecific(false, 20, 0.8f, 1.2f, false, 1.0f, 1.0f);
		}
	}
	
	#region Setup Panel methods
	/// <summary>
	/// The three tab button handlers each delegate to a DisplayTp method with true.
	/// </summary>
	public void OnClick_btnPotions()
	{
		DisplayTpPotions(true);
	}
	
	public void OnClick_btnSkills()
	{
		DisplayTpSkills(true);
	}
	
	public void OnClick_btnVehicles()
	{
		DisplayTpVehicles(true);
	}
	
	/// <summary>
	/// Calling the other two DisplayTp methods with false cannot recurse back here, because their
	/// false branch only deactivates a panel.
	/// </summary>
	public void DisplayTpPotions(bool state)
	{
		if(state)
		{
			// The other tabs are hidden before this one is shown, which keeps the tabs exclusive.
			DisplayTpSkills(false);
			DisplayTpVehicles(false);
			
			pnlPotions.SetActive(true);
			
			// Potion data is reloaded each time the tab is shown, so counts changed elsewhere are
			// current.
			RefreshDataPotions();
		}
		else
		{
			pnlPotions.SetActive(false);
		}
	}
	
	public void DisplayTpSkills(bool state)
	{
		if(state)
		{
			DisplayTpPotions(false);
			DisplayTpVehicles(false);
			
			pnlSkills.SetActive(true);
			
			RefreshDataSkills();
		}
		else
		{
			pnlSkills.SetActive(false);
		}
	}
	
	/// <summary>
	/// Unlike the other two tab methods, this one refreshes its data on both branches.
	/// </summary>
	public void DisplayTpVehicles(bool state)
	{
		if(state)
		{
			DisplayTpPotions(false);
			DisplayTpSkills(false);
			
			pnlVehicles.SetActive(true);
		}
		else
		{
			pnlVehicles.SetActive(false);
		}
		
		// Runs even when the vehicles tab is being hidden, so switching to potions or skills also
		// refreshes the sled labels.
		RefreshDataVehicles();
	}
	#endregion
	
	#region Skills Panel
	//Work out the upgrade cost
	public int GetPermaUpgradeValueSpeedBoost(int amount)
	{
		// Level 0 or below is priced as level 1, so the first boost upgrade costs 100 and never 0;
		// level 7 costs 7 × 100 = 700.
		if(amount<=0)
			amount = 1;
		
		return amount*100;
	}

	/// <summary>
	/// Same rule as boost at half the rate: level 0 costs 1 × 50 = 50 and level 7 costs 350.
	/// </summary>
	public int GetPermaUpgradeValueHealthBoost(int amount)
	{
		if(amount<=0)
			amount = 1;
		
		return amount * 50;
	}
	
	/// <summary>
	/// Maps a skill fraction to a price: the fraction is scaled by 20 and truncated to a tier from
	/// 0 to 19, then the table price is divided by 4. The skill name argument does not change the
	/// result.
	/// </summary>
	public int GetSkillPointCost(float floatAmount, Utils.SkillsNames sName)
	{	
		//Temp value calc, 
		float scaledAmount = (floatAmount*20.0f);
		// The cast truncates toward zero: 0.25 gives 5.0 and tier 5, while a small negative value
		// such as -0.01 gives -0.2 and tier 0.
		int tier = (int)scaledAmount;
		
		int tablePrice = 0;
		
		// Prices rise with the tier, from 1000 at tier 0 to 99999 at tier 19.
		switch(tier)
		{
		case 0:
			tablePrice = 1000;
			break;
		case 1:
			tablePrice = 1300;
			break;
		case 2:
			tablePrice = 1700;
			break;
		case 3:
			tablePrice = 2200;
			break;
		case 4:
			tablePrice = 2900;
			break;
		case 5:
			tablePrice = 3800;
			break;
		case 6:
			tablePrice = 5000;
			break;
		case 7:
			tablePrice = 6500;
			break;
		case 8:
			tablePrice = 8500;
			break;
		case 9:
			tablePrice = 11000;
			break;
		case 10:
			tablePrice = 14300;
			break;
		case 11:
			tablePrice = 18600;
			break;
		case 12:
			tablePrice = 24000;
			break;
		case 13:
			tablePrice = 31200;
			break;
		case 14:
			tablePrice = 40500;
			break;
		case 15:
			tablePrice = 48600;
			break;
		case 16:
			tablePrice = 58000;
			break;
		case 17:
			tablePrice = 69696;
			break;
		case 18:
			tablePrice = 82800;
			break;
		case 19:
			tablePrice = 99999;
			break;
		// A fraction of 1.0 or more gives tier 20 or higher, and a fraction of -0.05 or lower
		// gives a negative tier; either way the price is 0, which GetBuyButtonStatus shows as
		// "Full".
		default:
			tablePrice=0;
			break;
		}
		
		// Float division with truncation: tier 5 gives 3800 / 4 = 950, and tier 19 gives 99999 / 4
		// = 24999.75, stored as 24999.
		return (int)(tablePrice/4.0f);
	}
	
	/// <summary>
	/// Returns the cost label text for a slider skill; any cost of zero or below is treated as a
	/// fully upgraded skill.
	/// </summary>
	string GetBuyButtonStatus(GameObject go, int amount)
	{
		// Disables the buy button when the cost is 0; this method has no path that enables it
		// again.
		if(amount<=0)
		{
			go.GetComponent<UIButton>().isEnabled = false;
			return "Full";
		}
		else
		{
			return amount.ToString();
		}
	}
	
	/// <summary>
	/// Prices are loaded before counts; the two steps write to separate labels.
	/// </summary>
	void RefreshDataPotions()
	{
		LoadPotionLabelCostData();
		LoadPotionStatusData();
	}
	
	/// <summary>
	/// Each price is formatted by the potions handler, so the label text depends on its formatting.
	/// </summary>
	void LoadPotionLabelCostData()
	{
		lblCostPotionHealth.text = GameManager.GetPotionsHandler().GetPotionCostForLabel(Utils.PotionNames.HEALTHPOTION);
		lblCostPotionSpeed.text = GameManager.GetPotionsHandler().GetPotionCostForLabel(Utils.PotionNames.SPEEDPOTION);
		lblCostPotionAntiGravity.text = GameManager.GetPotionsHandler().GetPotionCostForLabel(Utils.PotionNames.ANTIGRAVITYPOTION);
		lblCostPotionFrost.text = GameManager.GetPotionsHandler().GetPotionCostForLabel(Utils.PotionNames.FROSTPOTION);
		lblCostPotionSlick.text = GameManager.GetPotionsHandler().GetPotionCostForLabel(Utils.PotionNames.SLICKPOTION);
		lblCostPotionStink.text = GameManager.GetPotionsHandler().GetPotionCostForLabel(Utils.PotionNames.STINKPOTION);
		lblCostPotionYeti.text = GameManager.GetPotionsHandler().GetPotionCostForLabel(Utils.PotionNames.YETIPOTION);
		lblCostPotionRainball.text = GameManager.GetPotionsHandler().GetPotionCostForLabel(Utils.PotionNames.RAINBALLPOTION);
	}
	
	/// <summary>
	/// Counts come from the Utils store and are turned into plain numbers.
	/// </summary>
	void LoadPotionStatusData()
	{
		lblCountPotionHealth.text = Utils.GetPotionCount(Utils.PotionNames.HEALTHPOTION).ToString();
		lblCountPotionSpeed.text = Utils.GetPotionCount(Utils.PotionNames.SPEEDPOTION).ToString();
		lblCountPotionAntiGravity.text = Utils.GetPotionCount(Utils.PotionNames.ANTIGRAVITYPOTION).ToString();
		lblCountPotionFrost.text = Utils.GetPotionCount(Utils.PotionNames.FROSTPOTION).ToString();
		lblCountPotionSlick.text = Utils.GetPotionCount(Utils.PotionNames.SLICKPOTION).ToString();
		lblCountPotionStink.text = Utils.GetPotionCount(Utils.PotionNames.STINKPOTION).ToString();
		lblCountPotionYeti.text = Utils.GetPotionCount(Utils.PotionNames.YETIPOTION).ToString();
		lblCountPotionRainball.text = Utils.GetPotionCount(Utils.PotionNames.RAINBALLPOTION).ToString();
	}
	
	/// <summary>
	/// A purchase needs enough coins and the full trinket cost of the potion; when either is short,
	/// nothing is deducted and only the failure sound plays.
	/// </summary>
	public void BuyPotion(Utils.PotionNames pName)
	{
		// In demo mode only the health and speed potions can be bought; any other potion shows an
		// upgrade message and the method returns before any price check.
		if(GameManager.IsDemo() && (pName!=Utils.PotionNames.HEALTHPOTION &&
		   pName!=Utils.PotionNames.SPEEDPOTION))
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("The "+Utils.GetPotionName(pName)+" is not available in Lite Mode. Click upgrade below to download the full version of the game.",
			                                                   DemoHandler.AdvertTypes.POTIONS, "Get your "+Utils.GetPotionName(pName)+" Now!");
			return;
		}

		bool hasCost = false;
		bool hasTrinkets = false;

		PotionItem pi = GameManager.GetPotionsHandler().GetPotionItem(pName);
		// The check is inclusive, so a balance exactly equal to the cost is enough: with 500 coins
		// a potion costing 500 can be bought.
		if(pi.coinCost<=CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS))
		{
			hasCost = true;
		}

		int requiredTrinkets = 0;
		// Counts how many of the potion's trinket requirements the current stock meets.
		foreach(PotionTrinketCost pt in pi.trinketCost)
		{
			if(Utils.GetTrinketCount(pt.trinketName)>=pt.numberOfTrinkets)
			{
				requiredTrinkets++;
			}
		}

		// All requirements must be met; an empty trinket cost gives 0 == 0, so a potion with no
		// trinket cost needs only coins.
		if(pi.trinketCost.Count==requiredTrinkets)
		{
			hasTrinkets = true;
		}

		// Trinkets are deducted only after both checks pass, so a failed purchase leaves the stock
		// unchanged.
		if(hasCost&&hasTrinkets)
		{
			// Each requirement is removed by adding its negative count, for example -3 for a
			// requirement of three.
			foreach(PotionTrinketCost pt in pi.trinketCost)
			{
				Utils.AddTrinketToCollection(pt.trinketName, -(pt.numberOfTrinkets));
			}

			//cost AND trinkets, do the purchase.
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -pi.coinCost);
			// Receives the same coin cost that was just deducted from the CoinStore balance.
			GameManager.AddMoney(pi.coinCost);
			Utils.AddToPotionCount(pName, 1);
			
			GameManager.GetAudioSFX().PlayAudioSpecific(true, 11, 0.8f, 1.4f, false, 1.0f, 1.0f);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			
			// Coins and trinkets both changed, so the shared labels are refreshed before the
			// potion labels.
			RefreshCommonData();
			RefreshDataPotions();
		}
		else
		{
			// Reached when coins or trinkets are short.
			DoNotEnoughMoney(pi.coinCost);
		}
	}
	
	public void OnClick_BuyPotionHealth()
	{
		BuyPotion(Utils.PotionNames.HEALTHPOTION);
	}
	
	public void OnClick_BuyPotionSpeed()
	{
		BuyPotion(Utils.PotionNames.SPEEDPOTION);
	}
	
	public void OnClick_BuyPotionAntiGravity()
	{
		BuyPotion(Utils.PotionNames.ANTIGRAVITYPOTION);
	}
	
	public void OnClick_BuyPotionFrost()
	{
		BuyPotion(Utils.PotionNames.FROSTPOTION);
	}
	
	public void OnClick_BuyPotionLeastResistance()
	{
		BuyPotion(Utils.PotionNames.SLICKPOTION);
	}
	
	public void OnClick_BuyPotionStink()
	{
		BuyPotion(Utils.PotionNames.STINKPOTION);
	}
	
	public void OnClick_BuyPotionYeti()
	{
		BuyPotion(Utils.PotionNames.YETIPOTION);
	}
	
	public void OnClick_BuyPotionRainball()
	{
		BuyPotion(Utils.PotionNames.RAINBALLPOTION);
	}
	#endregion
	#region Skills Panel
	/// <summary>
	/// Refreshes all seven skill rows; each row reads its value from the skills handler and
	/// rewrites its labels.
	/// </summary>
	void RefreshDataSkills()
	{
		RefreshDataSkillsHealth();
		RefreshDataSkillsBoost();
		RefreshDataSkillsAirBrakes();
		RefreshDataSkillsCoinBoost();
		RefreshDataSkillsMagnet();
		RefreshDataSkillsBounce();
		RefreshDataSkillsJump();
	}
	
	/// <summary>
	/// The slider skills (jump, gravity, magnet, coin boost, air brakes) share one pattern: read
	/// the fraction, move the slider, price the next tier, then set the cost text or "Full".
	/// </summary>
	void RefreshDataSkillsJump()
	{
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.JUMP);
		// The same fraction drives both the slider position and the price tier, so they always
		// match.
		sliderJump.GetComponent<UISlider>().value = floatAmount;
		int cost = GetSkillPointCost(floatAmount, Utils.SkillsNames.JUMP);
		// A fully upgraded skill disables its buy button here during the refresh.
		lblJump_Cost.GetComponent<UILabel>().text = GetBuyButtonStatus(btnBuyJump, cost);
	}
	
	void RefreshDataSkillsBounce()
	{					
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.GRAVITY);
		sliderBounce.GetComponent<UISlider>().value = floatAmount;
		int cost = GetSkillPointCost(floatAmount, Utils.SkillsNames.GRAVITY);
		lblBounce_Cost.GetComponent<UILabel>().text = GetBuyButtonStatus(btnBuyBounce, cost);
	}
	
	void RefreshDataSkillsMagnet()
	{					
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.MAGNET);
		sliderMagnet.GetComponent<UISlider>().value = floatAmount;
		int cost = GetSkillPointCost(floatAmount, Utils.SkillsNames.MAGNET);
		lblMagnet_Cost.GetComponent<UILabel>().text = GetBuyButtonStatus(btnBuyMagnet, cost);
	}
	
	void RefreshDataSkillsCoinBoost()
	{					
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.COINBOOST);
		sliderCoinBoost.GetComponent<UISlider>().value = floatAmount;
		int cost = GetSkillPointCost(floatAmount, Utils.SkillsNames.COINBOOST);
		lblCoinBoost_Cost.GetComponent<UILabel>().text = GetBuyButtonStatus(btnBuyCoinBoost, cost);
	}
	
	void RefreshDataSkillsAirBrakes()
	{					
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.AIRBRAKES);
		sliderAirBrakes.GetComponent<UISlider>().value = floatAmount;
		int cost = GetSkillPointCost(floatAmount, Utils.SkillsNames.AIRBRAKES);
		lblAirBrakes_Cost.GetComponent<UILabel>().text = GetBuyButtonStatus(btnBuyAirBrakes, cost);
	}
	
	/// <summary>
	/// Boost and health use the real level through GetCurrentSkillAmountReal, not the fraction used
	/// by the slider skills.
	/// </summary>
	void RefreshDataSkillsBoost()
	{					
		// The level is shown as it is stored, so a fractional level displays its fraction.
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.BOOST);
		lblBoost.GetComponent<UILabel>().text = floatAmount.ToString();
		
		// The level is truncated before pricing, so a level of 3.9 is priced as 3, which costs
		// 300.
		lblBoost_Cost.GetComponent<UILabel>().text = GetPermaUpgradeValueSpeedBoost((int)floatAmount).ToString();
	}
	
	/// <summary>
	/// Same pattern as boost, priced at 50 per level: level 4 costs 200.
	/// </summary>
	void RefreshDataSkillsHealth()
	{					
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.HEALTH);
		lblHealth.GetComponent<UILabel>().text = floatAmount.ToString();
		
		lblHealth_Cost.GetComponent<UILabel>().text = GetPermaUpgradeValueHealthBoost((int)floatAmount).ToString();
	}
	
	#region BackButton
	/// <summary>
	/// Deactivating the shop object makes Unity call OnDisable, which sends the changes on and
	/// unpauses.
	/// </summary>
	public void OnClick_btnClose()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Adds 999999 coins and refreshes only the shared labels, so the price panels are not redrawn.
	/// </summary>
	public void OnClick_btnGiveShitLoadsOfMoney()
	{
		CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, 999999);
		RefreshCommonData();
	}
	#endregion
	
	#region Skills
	/// <summary>
	/// Buys one health level at the price of the current level, then refreshes only the health row.
	/// </summary>
	public void OnClick_btnBuyHealth()
	{
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.HEALTH);
		
		// The demo cap compares the real level: at level 25 or above, an upgrade message is shown
		// instead of a purchase.
		if(GameManager.IsDemo() && floatAmount >= 25)
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("Health level is capped at 25 in lite version. Upgrade now to buy unlimited health!",
			                                                   DemoHandler.AdvertTypes.SKILLS, "Health Capped @ 25");
			return;
		}
		
		// The price is computed from the level held before the purchase: at level 4 the cost is
		// 200, and the level becomes 5.
		int newCost = GetPermaUpgradeValueHealthBoost((int)floatAmount);
		// Coins are taken only after HasCurrency confirms the balance.
		if(CoinStore.HasCurrency(CoinStore.CURRENCYTYPE.COINS, newCost))
		{
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -newCost);
			GameManager.AddMoney(newCost);
			GameManager.GetSkillsHandler().AddToSkill(Utils.SkillsNames.HEALTH, 1.0f);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			GameManager.GetAudioSFX().PlayAudioSpecific(false, 11, 0.8f, 1.2f, false, 1.0f, 1.0f);
			RefreshCommonData();
			RefreshDataSkillsHealth();
		}
		else
		{
			DoNotEnoughMoney(newCost);
		}
	}
	
	/// <summary>
	/// Same flow as the health purchase, but each boost bought also increments the newBoostAmount
	/// counter sent to the player when the shop closes.
	/// </summary>
	public void OnClick_btnBuyBoost()
	{
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.BOOST);
		
		// Boost has the same demo cap of level 25.
		if(GameManager.IsDemo() && floatAmount >= 25)
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("Boost level is capped at 25 in the lite version. Upgrade now to buy unlimited boost!",
			                                                   DemoHandler.AdvertTypes.SKILLS, "Boost Capped @ 25");
			return;
		}
		
		int newCost = GetPermaUpgradeValueSpeedBoost((int)floatAmount);
		
		if(CoinStore.HasCurrency(CoinStore.CURRENCYTYPE.COINS, newCost))
		{
			// Incremented only on a successful purchase, so declined clicks do not inflate the
			// value sent in OnDisable.
			newBoostAmount++;
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -newCost);
			GameManager.AddMoney(newCost);
			GameManager.GetSkillsHandler().AddToSkill(Utils.SkillsNames.BOOST, 1.0f);
			
			GameManager.GetAudioSFX().PlayAudioSpecific(false, 3, 0.8f, 2.0f, false, 1.0f, 1.0f);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			RefreshCommonData();
			RefreshDataSkillsBoost();
		}
		else
		{
			DoNotEnoughMoney(newCost);
		}
	}
	
	/// <summary>
	/// Slider skill purchases follow the same steps: demo cap, tier price from the current
	/// fraction, coin check, deduct, add 1.0 to the skill, refresh.
	/// </summary>
	public void OnClick_btnBuyAirBrake()
	{
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.AIRBRAKES);
		
		// For slider skills the demo cap is a fraction of 0.25, which is tier 5 in
		// GetSkillPointCost.
		if(GameManager.IsDemo() && floatAmount >= 0.25f)
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("Air Brakes are capped at 25% in the lite version. Upgrade now to get more!",
			                                                   DemoHandler.AdvertTypes.SKILLS, "Air Brakes @ 25%");
			return;
		}
		
		// At a fraction of 1.0 the cost is 0, but the buy button has already been disabled by
		// GetBuyButtonStatus during the refresh.
		int newCost = GetSkillPointCost(floatAmount, Utils.SkillsNames.AIRBRAKES);
		if(CoinStore.HasCurrency(CoinStore.CURRENCYTYPE.COINS, newCost))
		{
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -newCost);
			GameManager.AddMoney(newCost);
			// The skills handler receives an increment of 1.0; how that maps to the fraction read
			// back is decided there.
			GameManager.GetSkillsHandler().AddToSkill(Utils.SkillsNames.AIRBRAKES, 1.0f);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			RefreshCommonData();
			RefreshDataSkillsAirBrakes();
		}
		else
		{
			DoNotEnoughMoney(newCost);
		}
	}
	
	/// <summary>
	/// Same steps as the air brake purchase, applied to the coin boost skill.
	/// </summary>
	public void OnClick_btnBuyCoinBoost()
	{
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.COINBOOST);
		
		if(GameManager.IsDemo() && floatAmount >= 0.25f)
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("Coin Boost is capped at 25% in the lite version. Upgrade now to get more!",
			                                                   DemoHandler.AdvertTypes.SKILLS, "Coin Boost @ 25%");
			return;
		}
		
		int newCost = GetSkillPointCost(floatAmount, Utils.SkillsNames.COINBOOST);
		if(CoinStore.HasCurrency(CoinStore.CURRENCYTYPE.COINS, newCost))
		{
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -newCost);
			GameManager.AddMoney(newCost);
			GameManager.GetSkillsHandler().AddToSkill(Utils.SkillsNames.COINBOOST, 1.0f);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			RefreshCommonData();
			RefreshDataSkillsCoinBoost();
		}
		else
		{
			DoNotEnoughMoney(newCost);
		}
	}
	
	/// <summary>
	/// Same steps as the air brake purchase, applied to the magnet skill.
	/// </summary>
	public void OnClick_btnBuyMagnet()
	{
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.MAGNET);
		
		if(GameManager.IsDemo() && floatAmount >= 0.25f)
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("Magnets are capped at 25% in the lite version. Upgrade now to get more!",
			                                                   DemoHandler.AdvertTypes.SKILLS, "Magnets @ 25%");
			return;
		}
		
		int newCost = GetSkillPointCost(floatAmount, Utils.SkillsNames.MAGNET);
		if(CoinStore.HasCurrency(CoinStore.CURRENCYTYPE.COINS, newCost))
		{
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -newCost);
			GameManager.AddMoney(newCost);
			GameManager.GetSkillsHandler().AddToSkill(Utils.SkillsNames.MAGNET, 1.0f);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			RefreshCommonData();
			RefreshDataSkillsMagnet();
		}
		else
		{
			DoNotEnoughMoney(newCost);
		}
	}
	
	/// <summary>
	/// The bounce row buys the GRAVITY skill; its slider and labels are those named Bounce.
	/// </summary>
	public void OnClick_btnBuyBounce()
	{
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.GRAVITY);
		
		if(GameManager.IsDemo() && floatAmount >= 0.25f)
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("Gravity is capped at 25% in the lite version. Upgrade now to get more!",
			                                                   DemoHandler.AdvertTypes.SKILLS, "Gravity @ 25%");
			return;
		}
		
		int newCost = GetSkillPointCost(floatAmount, Utils.SkillsNames.GRAVITY);
		if(CoinStore.HasCurrency(CoinStore.CURRENCYTYPE.COINS, newCost))
		{
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -newCost);
			GameManager.AddMoney(newCost);
			GameManager.GetSkillsHandler().AddToSkill(Utils.SkillsNames.GRAVITY, 1.0f);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			RefreshCommonData();
			RefreshDataSkillsBounce();
		}
		else
		{
			DoNotEnoughMoney(newCost);
		}
	}
	
	/// <summary>
	/// Same steps as the air brake purchase, applied to the jump skill.
	/// </summary>
	public void OnClick_btnBuyJump()
	{
		float floatAmount = GameManager.GetSkillsHandler().GetCurrentSkillAmount(Utils.SkillsNames.JUMP);
		
		if(GameManager.IsDemo() && floatAmount >= 0.25f)
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("Jump is capped at 25% in the lite version. Upgrade now to get more!",
			                                                   DemoHandler.AdvertTypes.SKILLS, "Jump @ 25%");
			return;
		}
		
		int newCost = GetSkillPointCost(floatAmount, Utils.SkillsNames.JUMP);
		if(CoinStore.HasCurrency(CoinStore.CURRENCYTYPE.COINS, newCost))
		{
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -newCost);
			GameManager.AddMoney(newCost);
			GameManager.GetSkillsHandler().AddToSkill(Utils.SkillsNames.JUMP, 1.0f);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			RefreshCommonData();
			RefreshDataSkillsJump();
		}
		else
		{
			DoNotEnoughMoney(newCost);
		}
	}
	#endregion
	#region Skills Help
	/// <summary>
	/// The skill help handlers each write one skill description into the shared help label.
	/// </summary>
	public void OnClick_HelpHealthUpgrade()
	{
		lblShopHelp.GetComponent<UILabel>().text = Utils.GetSkillItemDescription(Utils.SkillsNames.HEALTH);
	}
	
	public void OnClick_HelpSpeedBoost()
	{
		lblShopHelp.GetComponent<UILabel>().text = Utils.GetSkillItemDescription(Utils.SkillsNames.BOOST);
	}
	
	public void OnClick_HelpAirBrakes()
	{
		lblShopHelp.GetComponent<UILabel>().text = Utils.GetSkillItemDescription(Utils.SkillsNames.AIRBRAKES);
	}
	
	public void OnClick_HelpCoinBoost()
	{
		lblShopHelp.GetComponent<UILabel>().text = Utils.GetSkillItemDescription(Utils.SkillsNames.COINBOOST);
	}
	
	public void OnClick_HelpGravity()
	{
		lblShopHelp.GetComponent<UILabel>().text = Utils.GetSkillItemDescription(Utils.SkillsNames.GRAVITY);
	}
	
	public void OnClick_HelpMagnet()
	{
		lblShopHelp.GetComponent<UILabel>().text = Utils.GetSkillItemDescription(Utils.SkillsNames.MAGNET);
	}
	
	public void OnClick_HelpJump()
	{
		lblShopHelp.GetComponent<UILabel>().text = Utils.GetSkillItemDescription(Utils.SkillsNames.JUMP);
	}
	#endregion
	#endregion
	
	#region Vehicles Panel
	/// <summary>
	/// The order matters: the cost labels are written first, then LoadVehicleStatusData overwrites
	/// the cost text of owned sleds.
	/// </summary>
	void RefreshDataVehicles()
	{
		LoadVehicleLabelCostData();
		LoadVehicleStatusData();
	}
	
	//Show the correct owned message
	public void LoadVehicleStatusData()
	{
		// Button captions are set for all seven sleds, the base sled included.
		lblBtnStatusBaseSled.text = GetVehicleOwnedStatusButtonText(Utils.VehicleNames.BASESLED);
		lblBtnStatusBaseSledMarkII.text = GetVehicleOwnedStatusButtonText(Utils.VehicleNames.BASESLEDMARKII);
		lblBtnStatusHammerHeadSled.text = GetVehicleOwnedStatusButtonText(Utils.VehicleNames.HAMMERHEADSLED);
		lblBtnStatusHammerHeadSledMarkII.text = GetVehicleOwnedStatusButtonText(Utils.VehicleNames.HAMMERSLEDMARKII);
		lblBtnStatusSkeletonSled.text = GetVehicleOwnedStatusButtonText(Utils.VehicleNames.SKELETONSLED);
		lblBtnStatusRocketSled.text = GetVehicleOwnedStatusButtonText(Utils.VehicleNames.ROCKETSLED);
		lblBtnStatusRocketSledMarkII.text = GetVehicleOwnedStatusButtonText(Utils.VehicleNames.ROCKETSLEDMARKII);
	
		// The base sled has no check here, so its cost label always keeps the handler's text; the
		// six others show vehicleOwnedText once owned.
		if(Utils.IsVehicleOwned(Utils.VehicleNames.BASESLEDMARKII))
			lblCostBaseSledMarkII.text = vehicleOwnedText;
		if(Utils.IsVehicleOwned(Utils.VehicleNames.HAMMERHEADSLED))
			lblCostHammerHeadSled.text = vehicleOwnedText;
		if(Utils.IsVehicleOwned(Utils.VehicleNames.HAMMERSLEDMARKII))
			lblCostHammerHeadSledMarkII.text = vehicleOwnedText;
		if(Utils.IsVehicleOwned(Utils.VehicleNames.SKELETONSLED))
			lblCostSkeletonSled.text = vehicleOwnedText;
		if(Utils.IsVehicleOwned(Utils.VehicleNames.ROCKETSLED))
			lblCostRocketSled.text = vehicleOwnedText;
		if(Utils.IsVehicleOwned(Utils.VehicleNames.ROCKETSLEDMARKII))
			lblCostRocketSledMarkII.text = vehicleOwnedText;
	}
	
	/// <summary>
	/// Owned gives "Use" and not owned gives "Buy", but the equipped sled always shows "Riding",
	/// whether or not it is owned.
	/// </summary>
	public string GetVehicleOwnedStatusButtonText(Utils.VehicleNames vName)
	{
		string Vstatus = string.Empty;
		if(Utils.IsVehicleOwned(vName))
		{
			Vstatus = "Use";
		}
		else
		{
			Vstatus = "Buy";
		}
		
		// This check comes last, so it overrides both earlier captions.
		if(GameManager.GetVehiclesHandler().GetEquippedVehicleName()==vName)
		{
			Vstatus = "Riding";
		}
		
		return Vstatus;
	}
	
	/// <summary>
	/// Prices are formatted by the vehicles handler.
	/// </summary>
	public void LoadVehicleLabelCostData()
	{
		lblCostBaseSled.text = GameManager.GetVehiclesHandler().GetVehicelCostForLabel(Utils.VehicleNames.BASESLED);
		lblCostBaseSledMarkII.text = GameManager.GetVehiclesHandler().GetVehicelCostForLabel(Utils.VehicleNames.BASESLEDMARKII);
		lblCostHammerHeadSled.text = GameManager.GetVehiclesHandler().GetVehicelCostForLabel(Utils.VehicleNames.HAMMERHEADSLED);
		lblCostHammerHeadSledMarkII.text = GameManager.GetVehiclesHandler().GetVehicelCostForLabel(Utils.VehicleNames.HAMMERSLEDMARKII);
		lblCostSkeletonSled.text = GameManager.GetVehiclesHandler().GetVehicelCostForLabel(Utils.VehicleNames.SKELETONSLED);
		lblCostRocketSled.text = GameManager.GetVehiclesHandler().GetVehicelCostForLabel(Utils.VehicleNames.ROCKETSLED);
		lblCostRocketSledMarkII.text = GameManager.GetVehiclesHandler().GetVehicelCostForLabel(Utils.VehicleNames.ROCKETSLEDMARKII);
	}
	
	/// <summary>
	/// The base sled button equips directly, with no ownership check and no sound; ownership is set
	/// in Start.
	/// </summary>
	public void OnClick_btnStatusBaseSled()
	{
		GameManager.GetVehiclesHandler().SetEquippedVehicle(Utils.VehicleNames.BASESLED);
		RefreshDataVehicles();
	}
	
	public void OnClick_btnBuyBaseSledMarkII()
	{
		BuyOrEquipVehicle(Utils.VehicleNames.BASESLEDMARKII);
	}
	
	public void OnClick_btnBuyHammerHeadSled()
	{
		BuyOrEquipVehicle(Utils.VehicleNames.HAMMERHEADSLED);
	}
	
	public void OnClick_btnBuyHammerHeadSledMarkII()
	{
		BuyOrEquipVehicle(Utils.VehicleNames.HAMMERSLEDMARKII);
	}
	
	public void OnClick_btnBuySkeletonSled()
	{
		BuyOrEquipVehicle(Utils.VehicleNames.SKELETONSLED);
	}
	
	public void OnClick_btnBuyRocketSled()
	{
		BuyOrEquipVehicle(Utils.VehicleNames.ROCKETSLED);
	}
	
	public void OnClick_btnBuyRocketSledMarkII()
	{
		BuyOrEquipVehicle(Utils.VehicleNames.ROCKETSLEDMARKII);
	}
	
	/// <summary>
	/// A click on an owned sled equips it with a sound; a click on a sled not owned starts a
	/// purchase.
	/// </summary>
	public void BuyOrEquipVehicle(Utils.VehicleNames vName)
	{
		// An owned sled is equipped without any coin or trinket check.
		if(Utils.IsVehicleOwned(vName))
		{
			GameManager.GetAudioSFX().PlayAudioSpecific(false, 21, 0.8f, 1.2f, false, 1.0f, 1.0f);
			GameManager.GetVehiclesHandler().SetEquippedVehicle(vName);
			RefreshDataVehicles();
		}
		else
		{
			BuyVehicle(vName);
		}
	}
	
	/// <summary>
	/// Buys a sled with coins and trinkets and equips it at once; in demo mode only the base sled
	/// Mark II can be bought.
	/// </summary>
	public void BuyVehicle(Utils.VehicleNames vName)
	{
		//LITE BUILD ONLY - Base Sled Mark II only, nothing else
		if(GameManager.IsDemo() && vName!=Utils.VehicleNames.BASESLEDMARKII)
		{
			GameManager.GetDemoHandler().DisplayUpgradeMessage("The "+Utils.GetVehicleName(vName)+" is not available in this version. Click the upgrade button below to install the full version of the game.",
			                                                   DemoHandler.AdvertTypes.VEHICLES, "Get More Sleds!");
			return;
		}
		
		Debug.Log("Buying Vehicle "+vName.ToString());

		// Coin and trinket rules match BuyPotion: the coin check is inclusive, and an empty
		// trinket list passes.
		bool hasCost = false;
		bool hasTrinkets = false;

		// The sled's price and trinket list come from the vehicles handler.
		VehicleItem vi = GameManager.GetVehiclesHandler().GetVehicle(vName);
		if(vi.coinCost<=CoinStore.GetCurrencyCount(CoinStore.CURRENCYTYPE.COINS))
		{
			hasCost = true;
		}

		int requiredTrinkets = 0;
		foreach(VehicleTrinketCost vt in vi.trinketCost)
		{
			if(Utils.GetTrinketCount(vt.trinketName)>=vt.numberOfTrinkets)
			{
				requiredTrinkets++;
			}
		}

		// The purchase goes ahead only when every listed trinket requirement is met.
		if(vi.trinketCost.Count==requiredTrinkets)
		{
			hasTrinkets = true;
		}
		
		// On success, trinkets and coins are deducted, ownership is recorded, and the new sled
		// replaces the one equipped.
		if(hasCost&&hasTrinkets)
		{
			foreach(VehicleTrinketCost vt in vi.trinketCost)
			{
				Utils.AddTrinketToCollection(vt.trinketName, -(vt.numberOfTrinkets));
			}
			
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, -vi.coinCost);
			GameManager.AddMoney(vi.coinCost);
			Utils.SetVehicleOwned(vName, true);
			// Equipping right after the purchase means the new sled's button shows "Riding" on
			// refresh.
			GameManager.GetVehiclesHandler().SetEquippedVehicle(vName);
			GameManager.GetAudioCoins().PlayAudio(100.0f);
			GameManager.GetAudioSFX().PlayAudioSpecific(true, 21, 0.8f, 1.2f, false, 1.0f, 1.0f);
			RefreshCommonData();
			RefreshDataVehicles();
		}		
		else
		{
			DoNotEnoughMoney(vi.coinCost);
		}

		// Runs on success and on failure alike, so the sled labels are redrawn after every
		// purchase attempt.
		RefreshDataVehicles();
	}
	#endregion
	#region Trinkets
	/// <summary>
	/// Closes the shared trinket help panel, whichever trinket's text it was showing.
	/// </summary>
	public void OnClick_HideHelpTrinkets()
	{
		pnlHelpTrinkets.SetActive(false);
	}
	
	/// <summary>
	/// Each trinket help handler writes that trinket's buff description into the shared label, then
	/// shows the panel.
	/// </summary>
	public void OnClick_ShowHelpTrinketsLittlePot()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.MINIGAMEBIGPOT);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsDirtyHoe()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.POKEDIRTYHOE);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsGoldenBowl()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.GOLDENBOWL);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsMiniBed()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.MINIBED);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsOhBucket()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.OHBUCKET);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsGreenBook()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.GREENBOOK);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsSmokeyPot()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.SMOKEYPOT);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsSmellyStool()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.SMELLYSTOOL);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsSnowman()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.SNOWMAN);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsSaltySack()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.SALTYSACK);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsHeartShapedBox()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.HEARTSHAPEDBOX);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsHappyRock()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.HAPPYROCK);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsBeachBall()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.BALLBOUNCE);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsSkinnyBobby()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.SKINNYBOBBY);
		pnlHelpTrinkets.SetActive(true);
	}
	
	public void OnClick_ShowHelpTrinketsCoyoteCrusher()
	{
		lblHelpTrinkets.text = Utils.GetBuffDescription(Utils.BuffNames.COYOTECRUSHER);
		pnlHelpTrinkets.SetActive(true);
	}
	#endregion
	
	#region Potions
	/// <summary>
	/// Each potion help handler opens its own panel and fills its label, so several potion help
	/// panels can be open at once.
	/// </summary>
	public void OnClick_ShowHelpPotionHealth()
	{
		pnlHelpPotionHealth.SetActive(true);
		lblHelpPotionHealth.text = Utils.GetPotionHelp(Utils.PotionNames.HEALTHPOTION);
	}
	
	public void OnClick_ShowHelpPotionSpeed()
	{
		pnlHelpPotionSpeed.SetActive(true);
		lblHelpPotionSpeed.text = Utils.GetPotionHelp(Utils.PotionNames.SPEEDPOTION);
	}
	
	public void OnClick_ShowHelpPotionAntiGravity()
	{
		pnlHelpPotionAntiGravity.SetActive(true);
		lblHelpPotionAntiGravity.text = Utils.GetPotionHelp(Utils.PotionNames.ANTIGRAVITYPOTION);
	}
	
	public void OnClick_ShowHelpPotionFrost()
	{
		pnlHelpPotionFrost.SetActive(true);
		lblHelpPotionFrost.text = Utils.GetPotionHelp(Utils.PotionNames.FROSTPOTION);
	}
	
	public void OnClick_ShowHelpPotionSlick()
	{
		pnlHelpPotionSlick.SetActive(true);
		lblHelpPotionSlick.text = Utils.GetPotionHelp(Utils.PotionNames.SLICKPOTION);
	}
	
	public void OnClick_ShowHelpPotionStink()
	{
		pnlHelpPotionStink.SetActive(true);
		lblHelpPotionStink.text = Utils.GetPotionHelp(Utils.PotionNames.STINKPOTION);
	}
	
	public void OnClick_ShowHelpPotionYeti()
	{
		pnlHelpPotionYeti.SetActive(true);
		lblHelpPotionYeti.text = Utils.GetPotionHelp(Utils.PotionNames.YETIPOTION);
	}
	
	public void OnClick_ShowHelpPotionRainball()
	{
		pnlHelpPotionRainball.SetActive(true);
		lblHelpPotionRainball.text = Utils.GetPotionHelp(Utils.PotionNames.RAINBALLPOTION);
	}
	
	
	/// <summary>
	/// Each hide handler closes only its own potion help panel and leaves the label text as it was.
	/// </summary>
	public void OnClick_HideHelpPotionHealth()
	{
		pnlHelpPotionHealth.SetActive(false);
	}
	
	public void OnClick_HideHelpPotionSpeed()
	{
		pnlHelpPotionSpeed.SetActive(false);
	}
	
	public void OnClick_HideHelpPotionAntiGravity()
	{
		pnlHelpPotionAntiGravity.SetActive(false);
	}
	
	public void OnClick_HideHelpPotionFrost()
	{
		pnlHelpPotionFrost.SetActive(false);
	}
	
	public void OnClick_HideHelpPotionSlick()
	{
		pnlHelpPotionSlick.SetActive(false);
	}
	
	public void OnClick_HideHelpPotionStink()
	{
		pnlHelpPotionStink.SetActive(false);
	}
	
	public void OnClick_HideHelpPotionYeti()
	{
		pnlHelpPotionYeti.SetActive(false);
	}
	
	public void OnClick_HideHelpPotionRainball()
	{
		pnlHelpPotionRainball.SetActive(false);
	}
	#endregion
}

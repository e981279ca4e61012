/*
 * Drives the in-game HUD and its menu panels. It reads keyboard shortcuts each frame and opens or
 * closes windows through one central routine, HideAllWindows, which pauses the game whenever it
 * shows a panel. Windows close through HideAllWindowsHard, which also resumes play. It also fills
 * the speed, boost and quick-slot potion labels. Awake must capture the HUD panels' positions
 * before DisplayHud first moves them. Start then reads saved preferences for full screen, the
 * opening window and the quick bar.
 */
using KONCrossPlatformMobileIAP;
using UnityEngine;

public class InGameUIHandler : MonoBehaviour {

	public GameObject		    spriteRadarFader;
	/// <summary>
	/// Panels that the HUD toggle moves off screen and back; each entry keeps the local position
	/// captured in Awake.
	/// </summary>
	public GuiToHide[]			guisToHide;
	/// <summary>
	/// Objects switched off in Awake when the platform is mobile; the next array is used otherwise,
	/// so only one of the two lists is ever applied.
	/// </summary>
	public GameObject[]			toDisableOnMobile;
	public GameObject[]			toDisableOnNonMobile;
	public GameObject			showPnlQuickbar;
	public GameObject			hidePnlQuickbar;
	public GameObject			pnlQuickBar;

	public UILabel				lblSpeedAndHangTime;
	public UILabel				lblCurrentBoost;
	public UILabel				lblCurrentSpeed;

	public GameObject			pnlQuestsLog;
	public GameObject			pnlTrinkets;
	public GameObject			pnlAchievements;
	public GameObject			pnlHelp;
	public GameObject			pnlShop;
	public GameObject			pnlInGameMain;
	public GameObject			pnlQuit;
	public GameObject			pnlSettings;
	public GameObject			pnlSettingsShowStartingMenu;

	public GameObject			spriteGuiHelp;

	public GameObject			theArrow;
	public UISprite				spriteHelpArrowAnnoying;

	public UILabel				lblQuickSlotCount1;
	public UILabel				lblQuickSlotCount2;
	public UILabel				lblQuickSlotCount3;
	public UILabel				lblQuickSlotCount4;
	public UILabel				lblQuickSlotCount5;
	public UILabel				lblQuickSlotCount6;
	public UILabel				lblQuickSlotCount7;
	public UILabel				lblQuickSlotCount8;
	public UILabel				lblQuickSlotCount9;
	public UILabel				lblQuickSlotCount0;

	public UISprite				spriteQuickSlot1;
	public UISprite				spriteQuickSlot2;
	public UISprite				spriteQuickSlot3;
	public UISprite				spriteQuickSlot4;
	public UISprite				spriteQuickSlot5;
	public UISprite				spriteQuickSlot6;
	public UISprite				spriteQuickSlot7;
	public UISprite				spriteQuickSlot8;
	public UISprite				spriteQuickSlot9;
	public UISprite				spriteQuickSlot0;

	[HideInInspector]
	public float				coolDownSlot1;
	[HideInInspector]
	public float				coolDownSlot2;
	[HideInInspector]
	public float				coolDownSlot3;
	[HideInInspector]
	public float				coolDownSlot4;
	[HideInInspector]
	public float				coolDownSlot5;
	[HideInInspector]
	public float				coolDownSlot6;
	[HideInInspector]
	public float				coolDownSlot7;
	[HideInInspector]
	public float				coolDownSlot8;
	[HideInInspector]
	public float				coolDownSlot9;
	[HideInInspector]
	public float				coolDownSlot0;

	/// <summary>
	/// Both values are kept so that either setter can rebuild the shared "hang : speed" label.
	/// </summary>
	float topSpeed;
	float topHangTime;

	/// <summary>
	/// Gates every keyboard shortcut and the opening of windows; the close paths and quick-bar
	/// buttons still work while it is false.
	/// </summary>
	public bool					isUserInputEnabled = true;
	/// <summary>
	/// Tracks the HUD toggle state; DisplayHud flips it.
	/// </summary>
	bool						isHudDisplayed = true;

	public GameObject			pnlFinishGame;
	public UILabel				lblBrokenBones;
	public UILabel				lblBroketnBonesTitle;

	public bool					isOnQuest;

	public Camera				cam;
	Vector3						targetPosOnScreen;
	Vector3						screenMiddle;

	public GameObject				pnlDemoBoxBoost;

	void Awake()
	{
		cam = Camera.main;

		// This must run before any DisplayHud call, or the panels have no stored position to
		// return to after being moved to 9999.
		GetOriginalPanelLocations();

		// The help arrow is hidden once help has been shown; OnClick_DisplayHelp also hides it
		// when the help window opens.
		if(Utils.GetPlayerHelpWasDisplayedStatus())
		{
			theArrow.SetActive(false);
		}

		if(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.MOBILE)
		{
			DisableForMobile();
		}
		else
			DisableForNonMobile();
	}

	void GetOriginalPanelLocations()
	{
		foreach(GuiToHide windowToHide in guisToHide)
		{
			// Vector3 is a struct, so this stores a snapshot and is not changed when the panel
			// moves later.
			windowToHide.storedPosition = new Vector3(windowToHide.pnlToHide.transform.localPosition.x,windowToHide.pnlToHide.transform.localPosition.y, windowToHide.pnlToHide.transform.localPosition.z);
		}
	}

	public void DisableUserInput()
	{
		isUserInputEnabled = false;
	}

	public void EnableUserInput()
	{
		isUserInputEnabled = true;
	}

	void DisableForMobile()
	{
		foreach(GameObject target in toDisableOnMobile)
		{
			target.SetActive(false);
		}
	}

	void DisableForNonMobile()
	{
		foreach(GameObject target in toDisableOnNonMobile)
		{
			target.SetActive(false);
		}
	}

	void Start()
	{
		// Only switches to full screen; a false preference leaves the current screen mode
		// unchanged.
		if(Utils.GetFullScreenPreference())
		{
			Screen.fullScreen = true;
		}

        // Opening the saved start window may pause the game through HideAllWindows; the NONE case
        // explicitly unpauses.
        GetStartingScreenPreference();

		RefreshShopChanges();

		// Runs after the start window so the quick bar ends in its saved position.
		ConfigurePnlQuickBar();
	}

	public void ConfigurePnlQuickBar()
	{
		if(Utils.GetPnlQuickBarDisplayStatus())
		{
			DisplayPnlQuickBar(true);
		}
		else
			DisplayPnlQuickBar(false);
	}

	void GetStartingScreenPreference()
	{
		// The shop cases call HideAllWindows directly, because the shop-direct flags are what
		// select a tab. Flag order: trinkets, achievements, help, main menu, quit, settings, start
		// menu, shop skills, shop potions, shop vehicles, shop, quests log.
		switch(Utils.GetStartScreenToDisplay())
		{
			case Utils.StartScreenToDisplay.ACHIEVEMENTS:
				OnClick_DisplayAchievements();
				break;
			
			case Utils.StartScreenToDisplay.HELP:
				OnClick_DisplayHelp();
				break;

			case Utils.StartScreenToDisplay.INGAMEMENU:
				GameManager.GetGameUI().OnClick_DisplayInGameMainMenu();
				break;

			case Utils.StartScreenToDisplay.TRINKETS:
				OnClick_DisplayTrinkets();
				break;
			
			case Utils.StartScreenToDisplay.SHOPPOTIONS:
				HideAllWindows(false,false,false,false,false,false,false,false,true,false,false,false);
				break;

			case Utils.StartScreenToDisplay.SHOPSKILLS:
				HideAllWindows(false,false,false,false,false,false,false,true,false,false,false,false);
				break;

			case Utils.StartScreenToDisplay.SHOPVEHICLES:
				HideAllWindows(false,false,false,false,false,false,false,false,false,true,false,false);
				break;

			// With no start window, play begins unpaused.
			case Utils.StartScreenToDisplay.NONE:
				GameManager.GetPauseHandler().PauseGame(false);
				break;

			// An unknown preference is replaced by SHOPSKILLS, and the settings panel is shown.
			default:
				OnClick_btnSettings_SetStartingMenuShopSkills();
				break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		CheckPlayerInput();
	}

	public void CheckPlayerInput()
	{
		// Each key is tested on its own, so several shortcuts pressed in the same frame all run in
		// the order below.
		if(isUserInputEnabled)
		{
			if(Input.GetKeyDown(KeyCode.F1))
			{
				OnClick_DisplayHelp();
			}

			if(Input.GetKeyDown(KeyCode.I))
			{
				OnClick_DisplayShop();
			}

			if(Input.GetKeyDown(KeyCode.O))
			{
				OnClick_DisplayTrinkets();
			}

			if(Input.GetKeyDown(KeyCode.P))
			{
				OnClick_DisplayAchievements();
			}

			if(Input.GetKeyDown(KeyCode.Menu))
			{
				OnClick_DisplayInGameMainMenu();
			}

			// Escape closes the topmost recognised window. From settings it returns to the main
			// menu. With nothing open, it opens the main menu and pauses.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(pnlInGameMain.activeSelf)
				{
					HideAllWindowsHard();
				}
				else if(pnlSettings.activeSelf)
				{
					HideAllWindows(false,false,false,true,false,false,false,false,false,false,false,false);
					GameManager.GetPauseHandler().PauseGame(true);
				}
				else if(pnlAchievements.activeSelf)
				{
					HideAllWindowsHard();
				}
				else if(pnlTrinkets.activeSelf)
				{
					HideAllWindowsHard();
				}
				else if(pnlQuestsLog.activeSelf)
				{
					HideAllWindowsHard();
				}
				else if(pnlShop.activeSelf)
				{
					HideAllWindowsHard();
				}
				else if(pnlHelp.activeSelf)
				{
					HideAllWindowsHard();
				}
				else
				{
					HideAllWindows(false,false,false,true,false,false,false,false,false,false,false,false);
					GameManager.GetPauseHandler().PauseGame(true);
				}

				// This only stores a windowed preference; Screen.fullScreen is not changed here.
				if(Screen.fullScreen)
				{
					Utils.SetFullScreenPreference(false);		
				}
			}

			//quickbarslot
			if(Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
			{
				// Slots 1 to 8 pass false to the potions handler, while slots 9 and 0 use
				// overloads with no argument; the quick-bar buttons below make the same calls.
				GameManager.GetPotionsHandler().UseSlot1(false);
			}
			if(Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
			{
				GameManager.GetPotionsHandler().UseSlot2(false);
			}
			if(Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
			{
				GameManager.GetPotionsHandler().UseSlot3(false);
			}
			if(Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
			{
				GameManager.GetPotionsHandler().UseSlot4(false);
			}
			if(Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
			{
				GameManager.GetPotionsHandler().UseSlot5(false);
			}
			if(Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
			{
				GameManager.GetPotionsHandler().UseSlot6(false);
			}
			if(Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
			{
				GameManager.GetPotionsHandler().UseSlot7(false);
			}
			if(Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
			{
				GameManager.GetPotionsHandler().UseSlot8(false);
			}
			if(Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9))
			{
				GameManager.GetPotionsHandler().UseSlot9();
			}
			if(Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
			{
				GameManager.GetPotionsHandler().UseSlot0();
			}

			//toggle hud display
			if(Input.GetKeyDown(KeyCode.F5))
			{
				DisplayHud(false);
			}
		}
	}

	/// <summary>
	/// Passing true always hides; passing false toggles. Example: while the HUD is shown,
	/// DisplayHud(false) hides it, and a second call restores it.
	/// </summary>
	public void DisplayHud(bool hideHud, bool showQuestWindow = false)
	{
		if(hideHud || (isHudDisplayed == true))
		{
			isHudDisplayed = false;

			foreach(GuiToHide windowToHide in guisToHide)
			{
				// Panels are moved far off screen, not deactivated, so their scripts keep running.
				windowToHide.pnlToHide.transform.localPosition = new Vector3(9999,9999,9999);
				//if is quest, show it
				if(showQuestWindow && windowToHide.pnlToHide.name == "pnlQuestDialogBox")
				{
					windowToHide.pnlToHide.transform.localPosition = windowToHide.storedPosition;
				}
			}
		}
		else
		{
			isHudDisplayed = true;

			foreach(GuiToHide windowToShow in guisToHide)
			{
				windowToShow.pnlToHide.transform.localPosition = windowToShow.storedPosition;
			}

			// Restoring guisToHide may also restore the quick bar's old position, so the saved
			// quick-bar state is applied again afterwards.
			ConfigurePnlQuickBar();
		}
	}

	public void DisplayPnlQuickBar(bool state)
	{
		// On mobile this does nothing, so the quick bar keeps its scene position.
		if(Utils.GetKonPlatformBasic() != Utils.KONPlatformBasic.MOBILE)
		{
			if(state)
			{
				// True uses the location saved in Utils; false sets the local position to zero.
				pnlQuickBar.transform.localPosition = Utils.GetPnlQuickBarLocation();
			}
			else
				pnlQuickBar.transform.localPosition = Vector3.zero;
		}
	}

	public void OnClick_DisplayQuickBar()
	{
		// Flips the stored preference first, and then applies it.
		Utils.SetPnlQuickBarDisplayStatus(!Utils.GetPnlQuickBarDisplayStatus());

		ConfigurePnlQuickBar();
	}

	public void SetTopSpeed(float amount)
	{
		topSpeed = amount;

		float speed = topSpeed;
		float hang =  topHangTime;

		// Example: hang 1.5 and speed 42 give "1.50 : 42.00".
		lblSpeedAndHangTime.text = hang.ToString("0.00") + " : " + speed.ToString("0.00");
	}

	public void SetTopHangTime(float amount)
	{
		topHangTime = amount;

		float speed = topSpeed;
		float hang =  topHangTime;		

		// Uses amount, which equals topHangTime here, so the label matches SetTopSpeed's format.
		lblSpeedAndHangTime.text = amount.ToString("0.00") + " : " + speed.ToString("0.00");
	}

	public void SetCurrentBoost(float amount)
	{
		// Rounds to one decimal, subtracts 25, then truncates toward zero. Example: 37.46 → 37.5 →
		// 12.5 → 12; 20 → -5.
		amount = Mathf.Round(amount * 10f) / 10f;
		amount = amount - 25;
		amount = (int)amount;
		lblCurrentBoost.text = amount.ToString();
	}

	public void SetCurrentSpeed(float amount)
	{
		// Values of 100 or more lose their fraction (123.9 → 123); smaller ones keep one decimal
		// (57.46 → 57.5).
		if(amount >= 100)
		{
			amount = (int)amount;
		}
		else
			amount = Mathf.Round(amount * 10f) / 10f;
		
		lblCurrentSpeed.text = amount.ToString();
	}
	
	public void OnPress_FullScreen()
	{
		// The preference is saved as the opposite of the current mode, and then the mode is
		// applied, so the two stay in step.
		bool current = Screen.fullScreen;
		Utils.SetFullScreenPreference(!current);
		Screen.fullScreen = !current;
	}

	public void OnClick_CycleCam()
	{
		// Skipped when input is disabled or no player exists; the camera mode and the scroll mode
		// are switched together.
		if(isUserInputEnabled && GameManager.GetPlayer() != null)
		{
			GameManager.GetPlayer().GetComponent<PlayerMovement>().CycleCam();
			GameManager.GetPlayer().GetComponent<PlayerMovement>().masterCameraScroll.ToggleCamModes();
		}
	}
	
	public void OnClick_DisplayHelp()
	{
		// Each Display handler is a toggle: it closes everything and unpauses if its panel is
		// already open.
		if(pnlHelp.activeSelf)
		{
			HideAllWindowsHard();
		}
		else
		{
			// The arrow is hidden even when disabled input then stops the help window from
			// opening.
			theArrow.SetActive(false);

			if(isUserInputEnabled)
			{
				HideAllWindows(false,false,true,false,false,false,false,false,false,false,false,false);
			}
		}
	}

	public void OnClick_CloseHelp()
	{
		HideAllWindowsHard();
	}

	public void OnClick_DisplayQuestsLog()
	{
		if(pnlQuestsLog.activeSelf)
		{
			HideAllWindowsHard();
		}
		else
		{
			if(isUserInputEnabled)
			{
				HideAllWindows(false,false,false,false,false,false,false,false,false,false,false,true);
			}
		}
	}

	public void OnClick_CloseQuestsLog()
	{
		HideAllWindowsHard();
	}
	
	public void OnClick_DisplayShop()
	{
		if(pnlShop.activeSelf)
		{
			HideAllWindowsHard();
		}
		else
		{
			if(isUserInputEnabled)
			{
				HideAllWindows(false,false,false,false,false,false,false,false,false,false,true,false);
			}
		}
	}

	public void OnClick_CloseShop()
	{
		HideAllWindowsHard();
	}
	
	public void OnClick_DisplayTrinkets()
	{
		if(pnlTrinkets.activeSelf)
		{
			HideAllWindowsHard();

			// HideAllWindowsHard has already unpaused just above.
			GameManager.GetPauseHandler().PauseGame(false);
		}
		else
		{
			if(isUserInputEnabled)
			{
				HideAllWindows(true,false,false,false,false,false,false,false,false,false,false,false);
				// The trinket counts shown here are the shop's labels.
				pnlShop.GetComponent<GuiShop>().RefreshCommonData();
			}
		}
	}

	public void OnClick_CloseTrinkets()
	{
		HideAllWindowsHard();
	}

	public void OnClick_DisplayAchievements()
	{
		if(pnlAchievements.activeSelf)
		{
			HideAllWindowsHard();
		}
		else
		{
			if(isUserInputEnabled)
			{
				HideAllWindows(false,true,false,false,false,false,false,false,false,false,false,false);
			}
		}
	}

	public void OnClick_CloseAchievements()
	{
		HideAllWindowsHard();
	}

	public void OnClick_DisplaySettingsStartingScreen()
	{
		HideAllWindows(false,false,false,false,false,false,true,false,false,false,false,false);
	}

	//ingame main
	public void OnClick_DisplayInGameMainMenu()
	{
		// The main menu is opened without checking isUserInputEnabled.
		HideAllWindows(false,false,false,true,false,false,false,false,false,false,false,false);
		GameManager.GetPauseHandler().PauseGame(true);
	}

	public void OnClick_DisplayMenuSettings()
	{
		HideAllWindows(false,false,false,false,false,true,false,false,false,false,false,false);
	}

	public void OnClick_ResumePlay()
	{
		HideAllWindowsHard();
	}

	public void OnClick_BackToMainMenu()
	{
		GameManager.GameOver(true);
	}

	public void OnClick_BackToGame()
	{
		HideAllWindowsHard();
	}

	public void OnClick_DisplayQuitMenu()
	{
		// HideAllWindows has already activated pnlQuit when showMenuQuit is true.
		HideAllWindows(false,false,false,false,true,false,false,false,false,false,false,false);
		pnlQuit.SetActive(true);
	}

	/// <summary>
	/// Each starting-menu setter keeps the settings panel open and stores the choice that
	/// GetStartingScreenPreference reads at the next Start.
	/// </summary>
	public void OnClick_btnSettings_SetStartingMenuHelpDisplay()
	{
		HideAllWindows(false,false,false,false,false,true,false,false,false,false,false,false);

		Utils.SetStartScreenToDisplay(Utils.StartScreenToDisplay.HELP);
	}

	public void OnClick_btnSettings_SetStartingMenuAchievements()
	{
		HideAllWindows(false,false,false,false,false,true,false,false,false,false,false,false);

		Utils.SetStartScreenToDisplay(Utils.StartScreenToDisplay.ACHIEVEMENTS);
	}

	public void OnClick_btnSettings_SetStartingMenuTrinkets()
	{
		HideAllWindows(false,false,false,false,false,true,false,false,false,false,false,false);

		Utils.SetStartScreenToDisplay(Utils.StartScreenToDisplay.TRINKETS);
	}

	public void OnClick_btnSettings_SetStartingMenuShopPotions()
	{
		HideAllWindows(false,false,false,false,false,true,false,false,false,false,false,false);

		Utils.SetStartScreenToDisplay(Utils.StartScreenToDisplay.SHOPPOTIONS);
	}

	public void OnClick_btnSettings_SetStartingMenuShopSkills()
	{
		HideAllWindows(false,false,false,false,false,true,false,false,false,false,false,false);

		Utils.SetStartScreenToDisplay(Utils.StartScreenToDisplay.SHOPSKILLS);
	}

	public void OnClick_btnSettings_SetStartingMenuShopVehicles()
	{
		HideAllWindows(false,false,false,false,false,true,false,false,false,false,false,false);

		Utils.SetStartScreenToDisplay(Utils.StartScreenToDisplay.SHOPVEHICLES);
	}

	/// <summary>
	/// The only close path that resumes play; HideAllWindows itself only ever pauses.
	/// </summary>
	void HideAllWindowsHard()
	{
		HideAllWindows(false,false,false,false,false,false,false,false,false,false,false,false);
		GameManager.GetPauseHandler().PauseGame(false);
	}
	
	/// <summary>
	/// Every panel is set active or inactive on each call, so a call shows exactly the panels whose
	/// flags are true and hides the rest. Each shown panel calls PauseGame(true).
	/// </summary>
	void HideAllWindows(bool showTrinkets, bool showAchievements, bool showHelp,
						bool showInGameMainMenu, bool showMenuQuit, bool showSettings, bool showSettingsStartMenu, 
						bool showShopSkills, bool showShopPotions, bool showShopVehicles, bool showShop,
						bool showQuestsLog)
	{
		//trinkets
		if(showTrinkets)
		{
			pnlTrinkets.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			pnlTrinkets.SetActive(false);
		}

		//Achievements
		if(showAchievements)
		{
			pnlAchievements.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			pnlAchievements.SetActive(false);
		}

		//Help
		if(showHelp)
		{
			pnlHelp.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			pnlHelp.SetActive(false);
		}
		
		//ingame main
		if(showInGameMainMenu)
		{
			pnlInGameMain.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			pnlInGameMain.SetActive(false);
		}

		//menu quit
		if(showMenuQuit)
		{
			pnlQuit.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			pnlQuit.SetActive(false);
		}

		//ingame settings
		if(showSettings)
		{
			pnlSettings.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			pnlSettings.SetActive(false);
		}
	
		//ingame settings starting menu
		if(showSettingsStartMenu)
		{
			pnlSettingsShowStartingMenu.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			pnlSettingsShowStartingMenu.SetActive(false);
		}

		//shop
		if(showShop)
		{
			pnlShop.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			// The shop is deactivated here when showShop is false, and the shop-direct block below
			// can activate it again. That block must stay after this one, or a direct tab would be
			// closed straight away.
			pnlShop.SetActive(false);
		}

		//shop direct
		if(showShopSkills || showShopPotions || showShopVehicles)
		{
			// If more than one direct flag is set, the tab calls run in order skills, potions,
			// vehicles, and the last one wins.
			pnlShop.SetActive(true);

			if(showShopSkills)
			{
				pnlShop.GetComponent<GuiShop>().OnClick_btnSkills();
				GameManager.GetPauseHandler().PauseGame(true);
			}

			if(showShopPotions)
			{
				pnlShop.GetComponent<GuiShop>().OnClick_btnPotions();
				GameManager.GetPauseHandler().PauseGame(true);
			}

			if(showShopVehicles)
			{
				pnlShop.GetComponent<GuiShop>().OnClick_btnVehicles();
				GameManager.GetPauseHandler().PauseGame(true);
			}
		}

		//questslog
		if(showQuestsLog)
		{
			pnlQuestsLog.SetActive(true);
			GameManager.GetPauseHandler().PauseGame(true);
		}
		else
		{
			pnlQuestsLog.SetActive(false);
		}
	}

	public void RefreshShopChanges()
	{
		RefreshPotions();
	}

	/// <summary>
	/// Refreshes the quick-slot labels and icons for slots 1 to 8 from saved potion counts; slots 9
	/// and 0 are not touched.
	/// </summary>
	public void RefreshPotions()
	{
		int numHealthPotions = Utils.GetPotionCount(Utils.PotionNames.HEALTHPOTION);
		int numSpeedPotions = Utils.GetPotionCount(Utils.PotionNames.SPEEDPOTION);
		int numAntiGravityPotions = Utils.GetPotionCount(Utils.PotionNames.ANTIGRAVITYPOTION);
		int numFrostPotions = Utils.GetPotionCount(Utils.PotionNames.FROSTPOTION);
		int numSlickPotions = Utils.GetPotionCount(Utils.PotionNames.SLICKPOTION);
		int numStinkPotions = Utils.GetPotionCount(Utils.PotionNames.STINKPOTION);
		// The yeti slot does not come from a saved count: it shows 99 when the achievement is
		// unlocked and 0 otherwise, including when there is no achievement manager.
		int numYetiPotions = 0;
		
		if(GameManager.GetAchievementManager() != null)
		{
			if(GameManager.GetAchievementManager().GetAchievementByName(Utils.ACHIEVEMENTNAMES.YETIPOTION).isUnlocked)
			{
				numYetiPotions = 99;
			}
		}
		
		int numRainbowPotions = Utils.GetPotionCount(Utils.PotionNames.RAINBALLPOTION);
		
		lblQuickSlotCount1.text = numHealthPotions.ToString();
		lblQuickSlotCount2.text = numSpeedPotions.ToString();
		lblQuickSlotCount3.text = numAntiGravityPotions.ToString();
		lblQuickSlotCount4.text = numFrostPotions.ToString();
		lblQuickSlotCount5.text = numSlickPotions.ToString();
		lblQuickSlotCount6.text = numStinkPotions.ToString();
		lblQuickSlotCount7.text = numYetiPotions.ToString();
		lblQuickSlotCount8.text = numRainbowPotions.ToString();
		
		// A slot's icon is shown only when its count is above zero, so 0 or a negative count hides
		// it.
		if(numHealthPotions > 0)
		{
			spriteQuickSlot1.enabled = true;
		}
		else
			spriteQuickSlot1.enabled = false;
		
		if(numSpeedPotions > 0)
		{
			spriteQuickSlot2.enabled = true;
		}
		else
			spriteQuickSlot2.enabled = false;
		
		if(numAntiGravityPotions > 0)
		{
			spriteQuickSlot3.enabled = true;
		}
		else
			spriteQuickSlot3.enabled = false;
		
		if(numFrostPotions > 0)
		{
			spriteQuickSlot4.enabled = true;
		}
		else
			spriteQuickSlot4.enabled = false;
		
		if(numSlickPotions > 0)
		{
			spriteQuickSlot5.enabled = true;
		}
		else
			spriteQuickSlot5.enabled = false;
		
		if(numStinkPotions > 0)
		{
			spriteQuickSlot6.enabled = true;
		}
		else
			spriteQuickSlot6.enabled = false;
		
		if(numYetiPotions > 0)
		{
			spriteQuickSlot7.enabled = true;
		}
		else
			spriteQuickSlot7.enabled = false;
		
		if(numRainbowPotions > 0)
		{
			spriteQuickSlot8.enabled = true;
		}
		else
			spriteQuickSlot8.enabled = false;
	}


	/// <summary>
	/// Quick-bar button handlers that make the same potions-handler calls as the number keys, but
	/// without the isUserInputEnabled check.
	/// </summary>
	public void OnClick_UseQuickBarSlot1()
	{
		GameManager.GetPotionsHandler().UseSlot1(false);
	}
	
	public void OnClick_UseQuickBarSlot2()
	{
		GameManager.GetPotionsHandler().UseSlot2(false);
	}
	
	public void OnClick_UseQuickBarSlot3()
	{
		GameManager.GetPotionsHandler().UseSlot3(false);
	}
	
	public void OnClick_UseQuickBarSlot4()
	{
		GameManager.GetPotionsHandler().UseSlot4(false);
	}
	
	public void OnClick_UseQuickBarSlot5()
	{
		GameManager.GetPotionsHandler().UseSlot5(false);
	}
	
	public void OnClick_UseQuickBarSlot6()
	{
		GameManager.GetPotionsHandler().UseSlot6(false);
	}
	
	public void OnClick_UseQuickBarSlot7()
	{
		GameManager.GetPotionsHandler().UseSlot7(false);
	}
	
	public void OnClick_UseQuickBarSlot8()
	{
		GameManager.GetPotionsHandler().UseSlot8(false);
	}
	
	public void OnClick_UseQuickBarSlot9()
	{
		GameManager.GetPotionsHandler().UseSlot9();
	}
	
	public void OnClick_UseQuickBarSlot0()
	{
		GameManager.GetPotionsHandler().UseSlot0();
	}

	public void OnClick_FinishGame()
	{
		//submit broken bones stats
		if(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.WEB)
		{
			if(GameManager.GetMerchant() == Utils.MERCHANT.KONGREGATE)
			{
				KongregateAPI.SubmitStat(KongregateAPI.GetStatisticName(KongregateAPI.STATISTICNAME.BROKENBONES), GameManager.GetDeathHitGroundManager().bonesBroken);
			}
		}

		// Saved preferences are written before GameOver runs.
		PlayerPrefs.Save();

		// Passes false here, while OnClick_BackToMainMenu passes true.
		GameManager.GameOver(false);
	}

	public void OnTweenFinished_GoGame()
	{
		// Hides the radar fader once its tween completes.
		spriteRadarFader.SetActive(false);
	}

	public void OnClick_DemoBoxSpeedBoost()
	{
		// Demo builds show an upgrade message tied to the skills advert type.
		GameManager.GetDemoHandler().DisplayUpgradeMessage("Speed boost is unlimited in full version, upgrade today!", DemoHandler.AdvertTypes.SKILLS, "100 Speed Boost Limit");
	}
}

/*
 * Holds the game's enums, its saved player data and its text lookups. Every per-player value lives
 * in PlayerPrefs under a key built by PlayerKey, and the Key helper reads the current player id on
 * every call, so SetCurrentPlayerID moves all later reads and writes to another player. Enum
 * member names are part of these keys, either through ToString or through Enum.GetNames in
 * DeletePlayer, so renaming a member orphans saved data. The setters do not call PlayerPrefs.Save;
 * only DeletePlayer does. The text lookups map each enum value to a display string and return an
 * empty string for a value they do not know.
 */
using System;
using UnityEngine;

// Game-wide enums, saved player data (PlayerPrefs) and text lookups.
// Per-player keys start with the player id (0..5), as AchievementManager's do: "{id}{name}".
public static class Utils {

	#region Enums
	/// <summary>
	/// The first value is pinned at 0 and the rest follow in order.
	/// </summary>
	public enum MERCHANT {
		DOWNHILLOMG = 0,
		KONGREGATE,
		AMAZONKINDLE
	}

	/// <summary>
	/// GetKonPlatformBasic and GetPelrinixPlatformBasic sort the platforms into the same three
	/// groups and differ only in the name of the catch-all group.
	/// </summary>
	public enum KONPlatformBasic {
		MOBILE,
		WEB,
		NATIVE_APP
	}

	public enum PELRINIXPlatformBasic {
		DESKTOP,
		MOBILE,
		WEB
	}

	/// <summary>
	/// GetSceneName gives each value the scene name it loads under.
	/// </summary>
	public enum GAMESCENES {
		MENU,
		GAME,
		ZONE1RESULTS,
		ADDUNGEONLURK
	}

	/// <summary>
	/// Member names form the "owned" keys, and the equipped vehicle is saved as the int, so
	/// reordering members changes what saved data means.
	/// </summary>
	public enum VehicleNames {
		BASESLED,
		BASESLEDMARKII,
		HAMMERHEADSLED,
		HAMMERSLEDMARKII,
		SKELETONSLED,
		ROCKETSLED,
		ROCKETSLEDMARKII,
		YETISLED
	}

	// The names are part of the achievement PlayerPrefs keys.
	public enum ACHIEVEMENTNAMES {
		BIGAIR,
		LONGAIR,
		HUGEAIR,
		KINGAIR,
		GODLYAIR,
		MASTEROFTHESKY,
		HIGHSPEED,
		CRAZYSPEED,
		FURIOUSSPEED,
		RIDICULOUSSPEED,
		LUDICROUSSPEED,
		ULTIMATESPEED,
		TRAVEL1000METERS,
		TRAVEL100000METERS,
		TRAVEL1000000METERS,
		BOOSTERLEVEL1,
		BOOSTERLEVEL2,
		BOOSTERLEVEL3,
		BOOSTERLEVEL4,
		BOOSTERLEVEL5,
		BOOSTUSE1,
		BOOSTUSE100,
		HEALTHPOTIONUSE1,
		HEALTHPOTIONUSE100,
		PENNYPINCHER,
		SURVIVALIST,
		JUNKDEALER,
		COLLECT15COMMON,
		COLLECT10UNCOMMON,
		COLLECT5RARE,
		COLLECT1LEGENDARY,
		HOESBEDIRTY,
		FEELTHELOVE,
		DEATHKING,
		DEATHMACHINE,
		DEATHVIRGIN,
		KONGREGATEHERO,
		YETIPOTION,
		ZONETIME1,
		ZONETIME5,
		ZONETIME10
	}

	/// <summary>
	/// Titles, descriptions, colours and times are looked up by this enum, and the sprite name is
	/// the member name itself.
	/// </summary>
	public enum BuffNames {
		ANTIGRAVITY,
		BALLBOUNCE,
		COYOTECRUSHER,
		FROSTPOTION,
		GOLDENBOWL,
		GREENBOOK,
		HAPPYROCK,
		HEARTSHAPEDBOX,
		MINIBED,
		MINIGAMEBIGPOT,
		OHBUCKET,
		POKEDIRTYHOE,
		SALTYSACK,
		SKINNYBOBBY,
		SLICKPOTION,
		SMELLYSTOOL,
		SMOKEYPOT,
		SNOWMAN,
		SPEEDPOTION,
		STINKPOTION,
		YETIPOTION,
		YETIPOTIONPICKUP
	}

	/// <summary>
	/// Member names are used as-is for trinket keys and image names, mixed case included:
	/// BoneSledRegen is saved as "{id}BoneSledRegentrinket".
	/// </summary>
	public enum COLLECTIBLEITEMNAMES {
		ALITTLEPOT,
		BEACHBALL,
		BoneSledRegen,
		COYOTECRUSHER,
		GOLDENBOWL,
		HAPPYROCK,
		HEARTSHAPEDBOX,
		MINIBED,
		OHBUCKET,
		SALTYSACK,
		SKINNYBOBBY,
		SMELLYSTOOL,
		SMOKYPOT,
		SNOWMAN,
		THEDIRTYHOE,
		THEGREENBOOK
	}

	public enum COLLECTIBLERARITY {
		COMMON,
		UNCOMMON,
		RARE,
		LENGENDARY
	}

	// FXCaster.fxObjects must hold one prefab per member, in this order.
	public enum FxName {
		BiteBase,
		ChainsawCutBase,
		ChaosMissle,
		ClawBase,
		ClawComboBase,
		DeathExplosionBase,
		FireExplosionBase,
		ForceFieldBase,
		HelperRotatingPointMid,
		HelperShield,
		HelperSingleHelixBase,
		HelperWindHelix,
		IceExplosionBase,
		InsectSwarmCloudsOnly,
		ManaRitual,
		PoisonFumeBase,
		SacredGround,
		WhirlWindBase,
		WindBlastBase
	}

	/// <summary>
	/// MsgDisplay shows NONE in white and either goals style in its goalsColor.
	/// </summary>
	public enum MESSAGESTYLE {
		NONE,
		GOALS_HANGTIME,
		GOALS_TOPSPEED
	}

	public enum MESSAGESTYLEBONUS {
		NONE,
		BONESLEDREGEN,
		HEARTSHAPEDBOX,
		MINIBED,
		POTIONFOUND
	}

	/// <summary>
	/// Each stat is saved as "{id}{NAME}stat"; the LEVELRECORD_ members are stored the same way as
	/// the others.
	/// </summary>
	public enum PSTATS {
		TOPSPEEDRECORD,
		BESTHANGTIME,
		HEALTHPOTIONSUSED,
		SPEEDBOOSTSUSED,
		COINSCOLLECTED,
		BONUSCOINSCOLLECTED,
		DISTANCETRAVELED,
		COLLECTIBLESCOMMON,
		COLLECTIBLESUNCOMMON,
		COLLECTIBLESRARE,
		COLLECTIBLESLEGENDARY,
		DAMAGETAKEN,
		DEATHS,
		LEVELRECORD_TOTALDAMAGE,
		LEVELRECORD_TOPSPEEDSBEATEN,
		LEVELRECORD_BESTHANGTIMESBEATEN,
		LEVELRECORD_COINSCOLLECTED,
		LEVELRECORD_BONUSCOINSCOLLECTED,
		LEVELRECORD_SPEEDBOOSTSUSED,
		LEVELRECORD_HEALTHPOTIONSUSED,
		LEVELRECORD_DISTANCETRAVELED
	}

	// Order = quick-bar slots 1..8.
	public enum PotionNames {
		HEALTHPOTION,
		SPEEDPOTION,
		ANTIGRAVITYPOTION,
		FROSTPOTION,
		SLICKPOTION,
		STINKPOTION,
		YETIPOTION,
		RAINBALLPOTION
	}

	/// <summary>
	/// Skill levels are saved as floats, not ints.
	/// </summary>
	public enum SkillsNames {
		HEALTH,
		BASEHEALTH,
		BOOST,
		AIRBRAKES,
		COINBOOST,
		MAGNET,
		GRAVITY,
		JUMP
	}

	/// <summary>
	/// NONE is the last value and is what GetStartScreenToDisplay returns for a player who has none
	/// saved.
	/// </summary>
	public enum StartScreenToDisplay {
		ACHIEVEMENTS,
		HELP,
		INGAMEMENU,
		TRINKETS,
		SHOPPOTIONS,
		SHOPSKILLS,
		SHOPVEHICLES,
		NONE
	}

	// Values are quest numbers and follow the order of QuestsHandler.quests.
	public enum QuestName {
		QUEST1 = 0,
		QUEST2 = 1,
		QUEST3 = 2,
		QUEST4 = 3,
		QUEST5 = 4,
		QUEST6 = 5
	}
	#endregion

	#region Keys
	private static string PlayerKey(int playerId, string name) {
		// Plain concatenation: player 2 and "PlayerName" give the key "2PlayerName".
		return playerId.ToString() + name;
	}

	private static string Key(string name) {
		// Reads CurrentPlayerID on every call, so the key follows whichever player is current at
		// that moment.
		return PlayerKey(GetCurrentPlayerID(), name);
	}
	#endregion

	#region Players and slots
	// Global key.
	public static int GetCurrentPlayerID() {
		// 0 when no player has been chosen yet, which is the first slot's player.
		return PlayerPrefs.GetInt("CurrentPlayerID", 0);
	}

	public static void SetCurrentPlayerID(int playerId) {
		PlayerPrefs.SetInt("CurrentPlayerID", playerId);
	}

	// Slot 1..6 holds player id 0..5; global key.
	public static bool GetSlotUsedStatus(int slot) {
		// Slot 3 is kept under "Slot3Used" as 1 or 0; an unset slot counts as unused.
		return PlayerPrefs.GetInt("Slot" + slot.ToString() + "Used", 0) == 1;
	}

	public static void SetSlotUsedStatus(int slot, bool used) {
		PlayerPrefs.SetInt("Slot" + slot.ToString() + "Used", used ? 1 : 0);
	}

	public static string GetPlayerName(int playerId) {
		// An empty string when the player has no saved name.
		return PlayerPrefs.GetString(PlayerKey(playerId, "PlayerName"), string.Empty);
	}

	public static void SetPlayerName(string name, int playerId) {
		PlayerPrefs.SetString(PlayerKey(playerId, "PlayerName"), name);
	}

	// Deletes every key of this player, including CoinStore's and AchievementManager's.
	public static void DeletePlayer(int playerId) {
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "PlayerName"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "EquippedVehicle"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "QuestNumber"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "CalibrationX"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "CalibrationY"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "CalibrationZ"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "StartScreen"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "FullScreen"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "QuickBarShown"));
		PlayerPrefs.DeleteKey(PlayerKey(playerId, "HelpWasDisplayed"));

		// Each suffix must match the one its getter uses; deleting player 1 removes, for example,
		// "1HEALTHPOTIONpotion" and "1MAGNETskill".
		foreach (string name in Enum.GetNames(typeof(PSTATS))) {
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "stat"));
		}
		foreach (string name in Enum.GetNames(typeof(PotionNames))) {
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "potion"));
		}
		foreach (string name in Enum.GetNames(typeof(COLLECTIBLEITEMNAMES))) {
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "trinket"));
		}
		foreach (string name in Enum.GetNames(typeof(SkillsNames))) {
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "skill"));
		}
		foreach (string name in Enum.GetNames(typeof(VehicleNames))) {
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "owned"));
		}
		// Each achievement has three keys: the flag, "_count" and "_dateAchieved".
		foreach (string name in Enum.GetNames(typeof(ACHIEVEMENTNAMES))) {
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "achievement"));
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "_count"));
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "_dateAchieved"));
		}
		// CoinStore's currencies are saved as "{id}{NAME}currency".
		foreach (string name in Enum.GetNames(typeof(CoinStore.CURRENCYTYPE))) {
			PlayerPrefs.DeleteKey(PlayerKey(playerId, name + "currency"));
		}

		// Writes the deletions to storage straight away.
		PlayerPrefs.Save();
	}
	#endregion

	#region Calibration
	// Vector3.zero means never calibrated.
	public static Vector3 GetGameCalibration() {
		return new Vector3(PlayerPrefs.GetFloat(Key("CalibrationX"), 0f),
		                   PlayerPrefs.GetFloat(Key("CalibrationY"), 0f),
		                   PlayerPrefs.GetFloat(Key("CalibrationZ"), 0f));
	}

	/// <summary>
	/// Stores the raw reading for the current player, with no scaling; GetGameCalibration reads it
	/// back.
	/// </summary>
	public static void Calibrate(Vector3 acceleration) {
		PlayerPrefs.SetFloat(Key("CalibrationX"), acceleration.x);
		PlayerPrefs.SetFloat(Key("CalibrationY"), acceleration.y);
		PlayerPrefs.SetFloat(Key("CalibrationZ"), acceleration.z);
	}
	#endregion

	#region Platform and scenes
	public static KONPlatformBasic GetKonPlatformBasic() {
		// Both web players count as WEB, Android and iPhone as MOBILE, and every other platform,
		// the editor included, as NATIVE_APP.
		switch (Application.platform) {
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.OSXWebPlayer:
				return KONPlatformBasic.WEB;
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				return KONPlatformBasic.MOBILE;
			default:
				return KONPlatformBasic.NATIVE_APP;
		}
	}

	public static PELRINIXPlatformBasic GetPelrinixPlatformBasic() {
		switch (Application.platform) {
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.OSXWebPlayer:
				return PELRINIXPlatformBasic.WEB;
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				return PELRINIXPlatformBasic.MOBILE;
			default:
				return PELRINIXPlatformBasic.DESKTOP;
		}
	}

	public static string GetSceneName(GAMESCENES scene) {
		// These strings must match the scene names in the build; a value outside the enum gives an
		// empty string.
		switch (scene) {
			case GAMESCENES.MENU:
				return "Menu";
			case GAMESCENES.GAME:
				return "Game";
			case GAMESCENES.ZONE1RESULTS:
				return "Zone1Results";
			case GAMESCENES.ADDUNGEONLURK:
				return "AdDungeonLurk";
			default:
				return string.Empty;
		}
	}
	#endregion

	#region Vehicles
	public static VehicleNames GetEquippedVehicleName() {
		// A player with nothing saved gets BASESLED.
		return (VehicleNames)PlayerPrefs.GetInt(Key("EquippedVehicle"), (int)VehicleNames.BASESLED);
	}

	/// <summary>
	/// Takes an explicit player id, while the getter always reads the current player.
	/// </summary>
	public static void SetEquippedVehicle(VehicleNames vehicle, int playerId) {
		PlayerPrefs.SetInt(PlayerKey(playerId, "EquippedVehicle"), (int)vehicle);
	}

	public static bool IsVehicleOwned(VehicleNames vehicle) {
		// An unset key counts as not owned, and that includes the base sled until it is marked
		// owned.
		return PlayerPrefs.GetInt(Key(vehicle.ToString() + "owned"), 0) == 1;
	}

	public static void SetVehicleOwned(VehicleNames vehicle, bool owned) {
		PlayerPrefs.SetInt(Key(vehicle.ToString() + "owned"), owned ? 1 : 0);
	}

	public static string GetVehicleName(VehicleNames vehicle) {
		switch (vehicle) {
			case VehicleNames.BASESLED:
				return "Base Sled";
			case VehicleNames.BASESLEDMARKII:
				return "Base Sled Mark II";
			case VehicleNames.HAMMERHEADSLED:
				return "Hammerhead Sled";
			case VehicleNames.HAMMERSLEDMARKII:
				return "Hammer Sled Mark II";
			case VehicleNames.SKELETONSLED:
				return "Skeleton Sled";
			case VehicleNames.ROCKETSLED:
				return "Rocket Sled";
			case VehicleNames.ROCKETSLEDMARKII:
				return "Rocket Sled Mark II";
			case VehicleNames.YETISLED:
				return "Yeti Sled";
			default:
				return string.Empty;
		}
	}
	#endregion

	#region Potions
	public static int GetPotionCount(PotionNames potion) {
		return PlayerPrefs.GetInt(Key(potion.ToString() + "potion"), 0);
	}

	// A negative amount takes potions away.
	public static void AddToPotionCount(PotionNames potion, int amount) {
		// Reads the count, adds to it and writes it back with no bounds, so taking 3 from 2 stores
		// -1.
		PlayerPrefs.SetInt(Key(potion.ToString() + "potion"), GetPotionCount(potion) + amount);
	}

	public static string GetPotionName(PotionNames potion, bool plural = false) {
		switch (potion) {
			case PotionNames.HEALTHPOTION:
				return plural ? "Health Potions" : "Health Potion";
			case PotionNames.SPEEDPOTION:
				return plural ? "Speed Potions" : "Speed Potion";
			case PotionNames.ANTIGRAVITYPOTION:
				return plural ? "Antigravity Potions" : "Antigravity Potion";
			case PotionNames.FROSTPOTION:
				return plural ? "Frost Potions" : "Frost Potion";
			case PotionNames.SLICKPOTION:
				return plural ? "Slick Potions" : "Slick Potion";
			case PotionNames.STINKPOTION:
				return plural ? "Stink Potions" : "Stink Potion";
			case PotionNames.YETIPOTION:
				return plural ? "Yeti Potions" : "Yeti Potion";
			case PotionNames.RAINBALLPOTION:
				return plural ? "Rainball Potions" : "Rainball Potion";
			default:
				return string.Empty;
		}
	}

	public static string GetPotionHelp(PotionNames potion) {
		switch (potion) {
			case PotionNames.HEALTHPOTION:
				return "Restores your health.";
			case PotionNames.SPEEDPOTION:
				return "Gives you a burst of speed.";
			case PotionNames.ANTIGRAVITYPOTION:
				return "Turns gravity off for a while, so you float.";
			case PotionNames.FROSTPOTION:
				return "Freezes you solid: you take no damage while it lasts.";
			case PotionNames.SLICKPOTION:
				return "Makes your sled slick, so the snow slows you down less.";
			case PotionNames.STINKPOTION:
				return "You stink so much that flies follow you and the yetis leave you alone.";
			case PotionNames.YETIPOTION:
				return "Turns your sled into the Yeti Sled for a while.";
			case PotionNames.RAINBALLPOTION:
				return "Makes it rain balls around you.";
			default:
				return string.Empty;
		}
	}

	public static string GetPotionCollectibleAtlasImageName(PotionNames potion) {
		// The atlas sprite is named after the member, for example "SPEEDPOTION".
		return potion.ToString();
	}
	#endregion

	#region Trinkets
	public static int GetTrinketCount(COLLECTIBLEITEMNAMES trinket) {
		return PlayerPrefs.GetInt(Key(trinket.ToString() + "trinket"), 0);
	}

	// A negative amount spends trinkets.
	public static void AddTrinketToCollection(COLLECTIBLEITEMNAMES trinket, int amount) {
		// Same read, add and write as the potion count, with no lower bound.
		PlayerPrefs.SetInt(Key(trinket.ToString() + "trinket"), GetTrinketCount(trinket) + amount);
	}

	public static string GetTrinketImageName(COLLECTIBLEITEMNAMES trinket) {
		return trinket.ToString();
	}

	public static string GetTrinketDisplayName(COLLECTIBLEITEMNAMES trinket, bool plural) {
		switch (trinket) {
			case COLLECTIBLEITEMNAMES.ALITTLEPOT:
				return plural ? "Little Pots" : "Little Pot";
			case COLLECTIBLEITEMNAMES.BEACHBALL:
				return plural ? "Beach Balls" : "Beach Ball";
			case COLLECTIBLEITEMNAMES.BoneSledRegen:
				return plural ? "Bone Sled Regens" : "Bone Sled Regen";
			case COLLECTIBLEITEMNAMES.COYOTECRUSHER:
				return plural ? "Coyote Crushers" : "Coyote Crusher";
			case COLLECTIBLEITEMNAMES.GOLDENBOWL:
				return plural ? "Golden Bowls" : "Golden Bowl";
			case COLLECTIBLEITEMNAMES.HAPPYROCK:
				return plural ? "Happy Rocks" : "Happy Rock";
			case COLLECTIBLEITEMNAMES.HEARTSHAPEDBOX:
				return plural ? "Heart Shaped Boxes" : "Heart Shaped Box";
			case COLLECTIBLEITEMNAMES.MINIBED:
				return plural ? "Mini Beds" : "Mini Bed";
			case COLLECTIBLEITEMNAMES.OHBUCKET:
				return plural ? "Oh Buckets" : "Oh Bucket";
			case COLLECTIBLEITEMNAMES.SALTYSACK:
				return plural ? "Salty Sacks" : "Salty Sack";
			case COLLECTIBLEITEMNAMES.SKINNYBOBBY:
				return plural ? "Skinny Bobbies" : "Skinny Bobby";
			case COLLECTIBLEITEMNAMES.SMELLYSTOOL:
				return plural ? "Smelly Stools" : "Smelly Stool";
			case COLLECTIBLEITEMNAMES.SMOKYPOT:
				return plural ? "Smoky Pots" : "Smoky Pot";
			case COLLECTIBLEITEMNAMES.SNOWMAN:
				return plural ? "Snowmen" : "Snowman";
			case COLLECTIBLEITEMNAMES.THEDIRTYHOE:
				return plural ? "Dirty Hoes" : "Dirty Hoe";
			case COLLECTIBLEITEMNAMES.THEGREENBOOK:
				return plural ? "Green Books" : "Green Book";
			default:
				return string.Empty;
		}
	}
	#endregion

	#region Stats
	// TOPSPEEDRECORD and BESTHANGTIME are stored x1000.
	public static int GetPlayerStat(PSTATS stat) {
		// 0 when the stat was never saved; following the scaling above, a top speed of 12.345 is
		// stored as 12345.
		return PlayerPrefs.GetInt(Key(stat.ToString() + "stat"), 0);
	}

	public static void SetPlayerStat(PSTATS stat, int value) {
		PlayerPrefs.SetInt(Key(stat.ToString() + "stat"), value);
	}

	public static void AddToPlayerStat(PSTATS stat, int amount) {
		// Reads the stored value, adds to it and stores the sum.
		SetPlayerStat(stat, GetPlayerStat(stat) + amount);
	}
	#endregion

	#region Skills
	// Raw skill level.
	public static float GetSkillsAmount(SkillsNames skill) {
		// 0 when the skill was never saved.
		return PlayerPrefs.GetFloat(Key(skill.ToString() + "skill"), 0f);
	}

	public static void SetSkillAmount(SkillsNames skill, float amount) {
		PlayerPrefs.SetFloat(Key(skill.ToString() + "skill"), amount);
	}

	public static string GetSkillItemName(SkillsNames skill) {
		switch (skill) {
			case SkillsNames.HEALTH:
				return "Health";
			case SkillsNames.BASEHEALTH:
				return "Base Health";
			case SkillsNames.BOOST:
				return "Boost";
			case SkillsNames.AIRBRAKES:
				return "Air Brakes";
			case SkillsNames.COINBOOST:
				return "Coin Boost";
			case SkillsNames.MAGNET:
				return "Magnet";
			case SkillsNames.GRAVITY:
				return "Gravity";
			case SkillsNames.JUMP:
				return "Jump";
			default:
				return string.Empty;
		}
	}

	public static string GetSkillItemDescription(SkillsNames skill) {
		switch (skill) {
			case SkillsNames.HEALTH:
				return "Raises your maximum health.";
			case SkillsNames.BASEHEALTH:
				return "The health you start with.";
			case SkillsNames.BOOST:
				return "Gives your sled more power, so you go faster.";
			case SkillsNames.AIRBRAKES:
				return "Pull back in the air to slow down before you land.";
			case SkillsNames.COINBOOST:
				return "Every coin you pick up makes you faster.";
			case SkillsNames.MAGNET:
				return "Pulls coins to you from further away.";
			case SkillsNames.GRAVITY:
				return "Makes you heavier: you stick to the snow and your rockets push harder.";
			case SkillsNames.JUMP:
				return "Makes you jump higher.";
			default:
				return string.Empty;
		}
	}
	#endregion

	#region Quests
	// 0 for a new player.
	public static int GetCurrentQuestNumber() {
		return PlayerPrefs.GetInt(Key("QuestNumber"), 0);
	}

	public static void AddToCurrentQuest(int amount) {
		// The quest number goes up by the given amount and indexes QuestName, so 0 is QUEST1.
		PlayerPrefs.SetInt(Key("QuestNumber"), GetCurrentQuestNumber() + amount);
	}
	#endregion

	#region UI preferences
	public static StartScreenToDisplay GetStartScreenToDisplay() {
		return (StartScreenToDisplay)PlayerPrefs.GetInt(Key("StartScreen"), (int)StartScreenToDisplay.NONE);
	}

	public static void SetStartScreenToDisplay(StartScreenToDisplay screen) {
		PlayerPrefs.SetInt(Key("StartScreen"), (int)screen);
	}

	// Off until the player asks for full screen.
	public static bool GetFullScreenPreference() {
		return PlayerPrefs.GetInt(Key("FullScreen"), 0) == 1;
	}

	public static void SetFullScreenPreference(bool value) {
		PlayerPrefs.SetInt(Key("FullScreen"), value ? 1 : 0);
	}

	// The quick bar is shown until the player hides it.
	public static bool GetPnlQuickBarDisplayStatus() {
		// The default of 1 shows the quick bar for a player who never changed it.
		return PlayerPrefs.GetInt(Key("QuickBarShown"), 1) == 1;
	}

	public static void SetPnlQuickBarDisplayStatus(bool shown) {
		PlayerPrefs.SetInt(Key("QuickBarShown"), shown ? 1 : 0);
	}

	// Local position of the shown quick bar; InGameUIHandler puts the hidden one at zero.
	public static Vector3 GetPnlQuickBarLocation() {
		// The same position is returned every time, for every player.
		return new Vector3(0f, 100f, 0f);
	}

	// Nothing in the game sets it, so the help arrow shows until help is opened.
	public static bool GetPlayerHelpWasDisplayedStatus() {
		return PlayerPrefs.GetInt(Key("HelpWasDisplayed"), 0) == 1;
	}
	#endregion

	#region Buffs
	public static string GetBuffTitle(BuffNames buff) {
		switch (buff) {
			case BuffNames.ANTIGRAVITY:
				return "Antigravity";
			case BuffNames.BALLBOUNCE:
				return "Ball Bounce";
			case BuffNames.COYOTECRUSHER:
				return "Coyote Crusher";
			case BuffNames.FROSTPOTION:
				return "Frost";
			case BuffNames.GOLDENBOWL:
				return "Golden Bowl";
			case BuffNames.GREENBOOK:
				return "Green Book";
			case BuffNames.HAPPYROCK:
				return "Happy Rock";
			case BuffNames.HEARTSHAPEDBOX:
				return "Heart Shaped Box";
			case BuffNames.MINIBED:
				return "Mini Bed";
			case BuffNames.MINIGAMEBIGPOT:
				return "Big Pot";
			case BuffNames.OHBUCKET:
				return "Oh Bucket";
			case BuffNames.POKEDIRTYHOE:
				return "Dirty Hoe";
			case BuffNames.SALTYSACK:
				return "Salty Sack";
			case BuffNames.SKINNYBOBBY:
				return "Skinny Bobby";
			case BuffNames.SLICKPOTION:
				return "Slick";
			case BuffNames.SMELLYSTOOL:
				return "Smelly Stool";
			case BuffNames.SMOKEYPOT:
				return "Smokey Pot";
			case BuffNames.SNOWMAN:
				return "Snowman";
			case BuffNames.SPEEDPOTION:
				return "Speed";
			case BuffNames.STINKPOTION:
				return "Stink";
			case BuffNames.YETIPOTION:
				return "Yeti";
			case BuffNames.YETIPOTIONPICKUP:
				return "Yeti";
			default:
				return string.Empty;
		}
	}

	public static string GetBuffDescription(BuffNames buff) {
		switch (buff) {
			case BuffNames.ANTIGRAVITY:
				return "No gravity: you float while it lasts.";
			case BuffNames.BALLBOUNCE:
				return "Stiffer suspension makes your sled bounce higher.";
			case BuffNames.COYOTECRUSHER:
				return "Stronger gravity pulls your sled down for a while.";
			case BuffNames.FROSTPOTION:
				return "Frozen solid: you take no damage.";
			case BuffNames.GOLDENBOWL:
				return "Coins are worth 4x as much!";
			case BuffNames.GREENBOOK:
				return "This book makes you invulnerable.";
			case BuffNames.HAPPYROCK:
				return "A happy rock. It makes you smile.";
			case BuffNames.HEARTSHAPEDBOX:
				return "Restores full health every 30 seconds.";
			case BuffNames.MINIBED:
				return "Rest up: regenerates health every few seconds.";
			case BuffNames.MINIGAMEBIGPOT:
				return "A little pot, won from the big pot mini game.";
			case BuffNames.OHBUCKET:
				return "Adds armor while it lasts.";
			case BuffNames.POKEDIRTYHOE:
				return "Poke things with a dirty hoe.";
			case BuffNames.SALTYSACK:
				return "Salt in your eyes: your steering is reversed.";
			case BuffNames.SKINNYBOBBY:
				return "You found Skinny Bobby!";
			case BuffNames.SLICKPOTION:
				return "Your sled is slick: the snow slows you down less.";
			case BuffNames.SMELLYSTOOL:
				return "Flies follow you and the yetis leave you alone.";
			case BuffNames.SMOKEYPOT:
				return "Brings the fog in close.";
			case BuffNames.SNOWMAN:
				return "Heavy snow with lightning strikes.";
			case BuffNames.SPEEDPOTION:
				return "A burst of speed.";
			case BuffNames.STINKPOTION:
				return "You stink: flies follow you and the yetis leave you alone.";
			case BuffNames.YETIPOTION:
				return "You ride the Yeti Sled.";
			case BuffNames.YETIPOTIONPICKUP:
				return "You ride the Yeti Sled.";
			default:
				return string.Empty;
		}
	}

	public static string GetBuffSpriteName(BuffNames buff) {
		return buff.ToString();
	}

	public static Color GetBuffSpriteBgColor(BuffNames buff) {
		// The five potion buffs listed get a light blue, the two yeti buffs white, and every other
		// buff yellow.
		switch (buff) {
			case BuffNames.ANTIGRAVITY:
			case BuffNames.FROSTPOTION:
			case BuffNames.SLICKPOTION:
			case BuffNames.SPEEDPOTION:
			case BuffNames.STINKPOTION:
				return new Color(0.4f, 0.6f, 1f, 1f);
			case BuffNames.YETIPOTION:
			case BuffNames.YETIPOTIONPICKUP:
				return Color.white;
			default:
				return Color.yellow;
		}
	}

	// Seconds.
	public static float GetBuffTime(BuffNames buff) {
		// The heart shaped box lasts 60, the speed potion 10, and every other buff 30.
		switch (buff) {
			case BuffNames.HEARTSHAPEDBOX:
				return 60f;
			case BuffNames.SPEEDPOTION:
				return 10f;
			default:
				return 30f;
		}
	}
	#endregion

	#region Achievements
	public static string GetAchievementName(ACHIEVEMENTNAMES achievement) {
		switch (achievement) {
			case ACHIEVEMENTNAMES.BIGAIR:
				return "Big Air";
			case ACHIEVEMENTNAMES.LONGAIR:
				return "Long Air";
			case ACHIEVEMENTNAMES.HUGEAIR:
				return "Huge Air";
			case ACHIEVEMENTNAMES.KINGAIR:
				return "King Air";
			case ACHIEVEMENTNAMES.GODLYAIR:
				return "Godly Air";
			case ACHIEVEMENTNAMES.MASTEROFTHESKY:
				return "Master of the Sky";
			case ACHIEVEMENTNAMES.HIGHSPEED:
				return "High Speed";
			case ACHIEVEMENTNAMES.CRAZYSPEED:
				return "Crazy Speed";
			case ACHIEVEMENTNAMES.FURIOUSSPEED:
				return "Furious Speed";
			case ACHIEVEMENTNAMES.RIDICULOUSSPEED:
				return "Ridiculous Speed";
			case ACHIEVEMENTNAMES.LUDICROUSSPEED:
				return "Ludicrous Speed";
			case ACHIEVEMENTNAMES.ULTIMATESPEED:
				return "Ultimate Speed";
			case ACHIEVEMENTNAMES.TRAVEL1000METERS:
				return "Travel 1,000 Meters";
			case ACHIEVEMENTNAMES.TRAVEL100000METERS:
				return "Travel 100,000 Meters";
			case ACHIEVEMENTNAMES.TRAVEL1000000METERS:
				return "Travel 1,000,000 Meters";
			case ACHIEVEMENTNAMES.BOOSTERLEVEL1:
				return "Booster Level 1";
			case ACHIEVEMENTNAMES.BOOSTERLEVEL2:
				return "Booster Level 2";
			case ACHIEVEMENTNAMES.BOOSTERLEVEL3:
				return "Booster Level 3";
			case ACHIEVEMENTNAMES.BOOSTERLEVEL4:
				return "Booster Level 4";
			case ACHIEVEMENTNAMES.BOOSTERLEVEL5:
				return "Booster Level 5";
			case ACHIEVEMENTNAMES.BOOSTUSE1:
				return "First Boost";
			case ACHIEVEMENTNAMES.BOOSTUSE100:
				return "100 Boosts";
			case ACHIEVEMENTNAMES.HEALTHPOTIONUSE1:
				return "First Health Potion";
			case ACHIEVEMENTNAMES.HEALTHPOTIONUSE100:
				return "100 Health Potions";
			case ACHIEVEMENTNAMES.PENNYPINCHER:
				return "Penny Pincher";
			case ACHIEVEMENTNAMES.SURVIVALIST:
				return "Survivalist";
			case ACHIEVEMENTNAMES.JUNKDEALER:
				return "Junk Dealer";
			case ACHIEVEMENTNAMES.COLLECT15COMMON:
				return "Collect 15 Common";
			case ACHIEVEMENTNAMES.COLLECT10UNCOMMON:
				return "Collect 10 Uncommon";
			case ACHIEVEMENTNAMES.COLLECT5RARE:
				return "Collect 5 Rare";
			case ACHIEVEMENTNAMES.COLLECT1LEGENDARY:
				return "Collect 1 Legendary";
			case ACHIEVEMENTNAMES.HOESBEDIRTY:
				return "Hoes Be Dirty";
			case ACHIEVEMENTNAMES.FEELTHELOVE:
				return "Feel the Love";
			case ACHIEVEMENTNAMES.DEATHKING:
				return "Death King";
			case ACHIEVEMENTNAMES.DEATHMACHINE:
				return "Death Machine";
			case ACHIEVEMENTNAMES.DEATHVIRGIN:
				return "Death Virgin";
			case ACHIEVEMENTNAMES.KONGREGATEHERO:
				return "Kongregate Hero";
			case ACHIEVEMENTNAMES.YETIPOTION:
				return "Yeti Potion";
			case ACHIEVEMENTNAMES.ZONETIME1:
				return "In the Zone: 1 Minute";
			case ACHIEVEMENTNAMES.ZONETIME5:
				return "In the Zone: 5 Minutes";
			case ACHIEVEMENTNAMES.ZONETIME10:
				return "In the Zone: 10 Minutes";
			default:
				return string.Empty;
		}
	}
	#endregion

	#region World
	// Normal fog end distance.
	public static float GetFogDistance() {
		return 100f;
	}

	public static bool IsDistanceTooFar(Vector3 a, Vector3 b, float range) {
		// The test is strictly greater than, so points exactly range apart are not too far.
		return Vector3.Distance(a, b) > range;
	}

	// Finds root or its first descendant with this name; null if none.
	public static Transform FindTransform(Transform root, string name) {
		// Depth first, with the root checked first and then each child's whole subtree in child
		// order; the first match in that order is returned, which can be deeper than a match under
		// a later child.
		if (root.name == name) {
			return root;
		}
		foreach (Transform child in root) {
			Transform found = FindTransform(child, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
	#endregion
}

// QuestsHandler.cs imports this namespace.
namespace Assets.Scripts.Utils {
}

using UnityEngine;

// The current player's coin wallet, kept in PlayerPrefs under "{id}{CURRENCYTYPE}currency". The
// boosters are the player's speed and health potions, counted through Utils.
public static class CoinStore {

	public enum CURRENCYTYPE { COINS }

	public enum BOOSTERTYPE { SPEEDBOOST, HEALTHPOTION }

	static string Key(CURRENCYTYPE type) {
		return Utils.GetCurrentPlayerID().ToString() + type.ToString() + "currency";
	}

	public static int GetCurrencyCount(CURRENCYTYPE type) {
		return PlayerPrefs.GetInt(Key(type), 0);
	}

	// A negative amount spends, which marks coins as used this round; save writes the prefs.
	public static void AddCurrency(CURRENCYTYPE type, int amount, bool save = false) {
		PlayerPrefs.SetInt(Key(type), GetCurrencyCount(type) + amount);
		if(amount < 0) {
			GameManager.SetHasUsedCoinsThisRound(true);
		}
		if(save) {
			PlayerPrefs.Save();
		}
	}

	public static bool HasCurrency(CURRENCYTYPE type, int amount) {
		return GetCurrencyCount(type) >= amount;
	}

	static Utils.PotionNames Potion(BOOSTERTYPE type) {
		return type == BOOSTERTYPE.SPEEDBOOST ? Utils.PotionNames.SPEEDPOTION : Utils.PotionNames.HEALTHPOTION;
	}

	public static int GetBoosterCount(BOOSTERTYPE type) {
		return Utils.GetPotionCount(Potion(type));
	}

	public static void AddBooster(BOOSTERTYPE type, int amount) {
		Utils.AddToPotionCount(Potion(type), amount);
	}
}

using UnityEngine;

// Coin and booster stock.
public static class CoinStore {

	public enum CURRENCYTYPE { COINS }

	public enum BOOSTERTYPE { SPEEDBOOST, HEALTHPOTION }

	public static int GetCurrencyCount(CURRENCYTYPE type) {
		return 0;
	}

	// A negative amount spends.
	public static void AddCurrency(CURRENCYTYPE type, int amount, bool save = false) {
	}

	public static bool HasCurrency(CURRENCYTYPE type, int amount) {
		return false;
	}

	public static int GetBoosterCount(BOOSTERTYPE type) {
		return 0;
	}

	public static void AddBooster(BOOSTERTYPE type, int amount) {
	}
}

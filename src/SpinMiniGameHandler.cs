using UnityEngine;

// On "SpinMiniGameHandler": the spin bonus of a jump. Each half turn in the air pays spinCoins
// times the half turns of that jump; landing resets the count.
public class SpinMiniGameHandler : MonoBehaviour {

	public int spinCoins = 10;

	private int spins = 0;

	public void ResetSpinGame() {
		spins = 0;
	}

	public void DoSpinBonus() {
		spins++;
		int coins = spinCoins * spins;
		GameManager.GetPlayerMovement().AddStatBonusCoinsCollected(coins);
		GameManager.GetMsgDisplay().DisplayMessage("Spin Bonus x" + spins + "!\r\n " + coins + " Coins!", Utils.MESSAGESTYLE.NONE);
		CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, coins, true);
		GameManager.GetMsgDisplay().UpdateGoldCount();
	}
}

using UnityEngine;

// On each pooled coin: inside the player's magnet radius it is drawn to the player by the magnet's
// power; at the player it is picked up, worth the player's coin multiplier, and adds to the boost.
public class CoinPickup : MonoBehaviour {

	public float pickupDistance = 2f;

	void Update() {
		PlayerMovement pMove = GameManager.GetPlayerMovement();
		if(pMove == null || !pMove.enabled) {
			return;
		}
		Vector3 toPlayer = pMove.transform.position - transform.position;
		if(toPlayer.magnitude <= pickupDistance) {
			CollectCoin(pMove);
		} else if(toPlayer.magnitude <= pMove.GetMagnetRadius(false)) {
			transform.position += toPlayer.normalized * Mathf.Min(pMove.GetMagnetPower(false) * Time.deltaTime, toPlayer.magnitude);
		}
	}

	void CollectCoin(PlayerMovement pMove) {
		int coins = (int)pMove.coinPickupMultiplier;
		CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, coins);
		pMove.AddStatCoin(coins);
		pMove.AddToTorque();
		GameManager.GetMsgDisplay().UpdateGoldCount();
		GameManager.GetAudioCoins().PlayAudio(100f);
		GameManager.GetPoolingHandler().GetPooledList(PoolingHandler.GONAME.COIN).ReleaseElement(gameObject, true);
	}
}

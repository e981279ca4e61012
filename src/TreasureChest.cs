using UnityEngine;

// On the treasure chest the runner drops: the player's magnet opens it. It holds coins, or an
// item from the pools (a potion, drawn by each potion's rarity chance, or a trinket) put at the
// player for the magnet to pick up, or nothing; its GameUIText words the message.
[RequireComponent(typeof(GameUIText))]
public class TreasureChest : MonoBehaviour {

	public float chanceOfCoins = 40f;
	public float chanceOfItem = 40f;
	public int coinsMin = 50;
	public int coinsMax = 500;

	private bool isOpened;

	void OnTriggerEnter(Collider other) {
		if(!isOpened && other.tag == "Magnet") {
			isOpened = true;
			OpenChest();
			Destroy(gameObject);
		}
	}

	void OpenChest() {
		GameUIText text = GetComponent<GameUIText>();
		float roll = Random.Range(0f, 100f);
		string message;
		if(roll < chanceOfCoins) {
			int coins = Random.Range(coinsMin, coinsMax + 1);
			CoinStore.AddCurrency(CoinStore.CURRENCYTYPE.COINS, coins);
			GameManager.GetMsgDisplay().UpdateGoldCount();
			message = text.foundPrefix_Money + coins + text.foundPostfix_Money;
		} else if(roll < chanceOfCoins + chanceOfItem) {
			message = text.foundPrefix_Item + PutItemAtPlayer() + text.GetItemPostFixMessage();
		} else {
			message = text.GetEmptyChestMessage();
		}
		GameManager.GetMsgDisplay().DisplayMessage(message, Utils.MESSAGESTYLE.NONE);
	}

	// A potion or, as often, a trinket, taken from its pool to the player; its name.
	string PutItemAtPlayer() {
		PoolingHandler.GONAME pool;
		string itemName;
		if(Random.Range(0, 2) == 0) {
			Utils.PotionNames potion = DrawPotion();
			pool = PoolingHandler.GetGoNameByPotionName(potion);
			itemName = Utils.GetPotionName(potion);
		} else {
			Utils.COLLECTIBLEITEMNAMES trinket = (Utils.COLLECTIBLEITEMNAMES)Random.Range(0, System.Enum.GetValues(typeof(Utils.COLLECTIBLEITEMNAMES)).Length);
			if(trinket == Utils.COLLECTIBLEITEMNAMES.BoneSledRegen) trinket = Utils.COLLECTIBLEITEMNAMES.SALTYSACK;
			pool = PoolingHandler.GetGoNameByTrinketName(trinket);
			itemName = Utils.GetTrinketDisplayName(trinket, false);
		}
		GameManager.GetPoolingHandler().GetPooledList(pool).GetElement().transform.position = GameManager.GetPlayer().transform.position;
		return itemName;
	}

	Utils.PotionNames DrawPotion() {
		PotionItem[] potions = GameManager.GetPotionsHandler().potions;
		float total = 0;
		foreach(PotionItem p in potions) total += p.pRarity.chance;
		float roll = Random.Range(0f, total);
		foreach(PotionItem p in potions) {
			roll -= p.pRarity.chance;
			if(roll < 0) return p.pName;
		}
		return Utils.PotionNames.HEALTHPOTION;
	}
}

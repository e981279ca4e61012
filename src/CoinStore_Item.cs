using UnityEngine;

// One item of the coin store (GuiStore.items).
public class CoinStore_Item : MonoBehaviour {
}

using UnityEngine;

// On "ShopHandler".
public class ShopHandler : MonoBehaviour {
}

using UnityEngine;

// On "MiniGameHandler".
public class MiniGameHandler : MonoBehaviour {
}

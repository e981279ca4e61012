using UnityEngine;

// On "SystemControlHandler".
public class SystemControlHandler : MonoBehaviour {
}

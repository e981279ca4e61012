using UnityEngine;

// On each advert button: the URL the button opens.
public class SimpleURLButtonString : MonoBehaviour {

	public string url;
}

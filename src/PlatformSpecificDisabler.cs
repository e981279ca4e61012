/*
 * In Awake, deactivates each object in the list for the platform category Utils reports (desktop,
 * mobile or web). Only the matching list is touched.
 */
using UnityEngine;

public class PlatformSpecificDisabler : MonoBehaviour {

	public GameObject[] goToDisableOnMobile;
	public GameObject[] goToDisableOnDesktop;
	public GameObject[] goToDisableOnWeb;
		
	void Awake () {
		if(Utils.GetPelrinixPlatformBasic() == Utils.PELRINIXPlatformBasic.DESKTOP) {
			foreach(GameObject go in goToDisableOnDesktop) {
				go.SetActive(false);	
			}
		}
		if(Utils.GetPelrinixPlatformBasic() == Utils.PELRINIXPlatformBasic.MOBILE) {
			foreach(GameObject go in goToDisableOnMobile) {
				go.SetActive(false);	
			}
		}
		if(Utils.GetPelrinixPlatformBasic() == Utils.PELRINIXPlatformBasic.WEB) {
			foreach(GameObject go in goToDisableOnWeb) {
				go.SetActive(false);	
			}
		}		
	}
}

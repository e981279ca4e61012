/*
 * Shows one randomly picked advert from the inspector-set groupings whose demo flag, merchant and
 * platform match the running game, and links each of its buttons to a URL. Awake first hides the
 * objects for the current platform, then calls ShowAd. ShowAd takes a grouping from
 * GetAdToDisplay, activates it, and writes each button's URL from GetAdURL into that button's
 * SimpleURLButtonString. Later, the OnClick handlers find each button by its scene name and read
 * that URL back, so they rely on ShowAd having activated and filled the button. Closing the ad
 * hides every grouping and starts loading the game scene.
 */
using System.Linq;
using System;
using System.Runtime;
using System.Reflection.Emit;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
//KONAdvertSystem - This script is fairly useful as you can place it in a scene to have any "subscribed" script show ads based on several properties.



public class KONAdvertSystem : MonoBehaviour
{
	/// <summary>
	/// Keys that GetAdURL maps to fixed addresses; each BtnToURL entry names one of them.
	/// </summary>
	public enum AdvertURLS
	{
		DOWNHILLOMGHD,
		DOWNHILLOMGKONGREGATEHD,
		DOWNHILLOMGKONGREGATEMOBILE,
		DOWNHILLOMGMOBILE,
		ZENRALIA,
		DOMG_LITE2FULL_FROMAMAZONKINDLE,
		DOMG_LITE2FULL_FROMGOOGLE,
        DOMG_LITE2FULL_FROMBLACKBERRY,
		DLURK_FORPCMAC,
		DLURK_FROMDESKTOP_FORMOBILE,
		DLURK_FROMAMAZONKINDLE,
		DLURK_FROMGOOGLE,
		DLURK_FROMBLACKBERRY,
	};
	
	public GameObject bg;
	public GameObject goLoadingTutorial,btnClose;
	public GameObject sceneSwitcher;
	private int random = 0;
	/// <summary>
	/// Candidate groupings set in the inspector; GetAdToDisplay filters this list on every call.
	/// </summary>
	public List<AdGrouping> aGroups = new List<AdGrouping>();
	/// <summary>
	/// Grouping last picked by ShowAd; it holds a newly constructed AdGrouping when no candidate
	/// matched.
	/// </summary>
	public AdGrouping aGroup;
	
	/// <summary>
	/// Deactivated in Awake when the basic platform is MOBILE; the other array is used on every
	/// other platform.
	/// </summary>
	public GameObject[] toDisableOnMobile;
	public GameObject[] toDisableOnNonMobile;

	void Awake()
	{
		// Only one of the two arrays is processed, chosen by the basic platform, and ShowAd runs
		// in the same Awake, so the advert is set up before the first frame.
		if(Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.MOBILE)
			DisableForMobile();
		else
			DisableForNonMobile();
		ShowAd();
	}
	
	void DisableForMobile()
	{
		foreach(GameObject go in toDisableOnMobile)
		{
			// A null entry here would throw and stop Awake before ShowAd runs.
			go.SetActive(false);
		}
	}
	
	void DisableForNonMobile()
	{
		foreach(GameObject go in toDisableOnNonMobile)
		{
			go.SetActive(false);
		}
	}	
	
	public void ShowAd()
	{
		aGroup = GetAdToDisplay();
		// When the picked grouping has no advert object, nothing is activated and no URLs are
		// assigned.
		if(aGroup.advert != null)
		{
			aGroup.advert.SetActive(true);
			
			foreach(BtnToURL btnToURL in aGroup.btnsToURLs)
			{
				btnToURL.btn.SetActive(true);
				// The button must carry a SimpleURLButtonString, and the URL stored here is what
				// its OnClick handler opens later.
				btnToURL.btn.GetComponent<SimpleURLButtonString>().url = GetAdURL(btnToURL.url);
			}
		}
	}
	
	public AdGrouping GetAdToDisplay()
	{
		AdGrouping _group = new AdGrouping();
		// All three conditions must hold together, so a grouping for the right platform but the
		// wrong merchant or demo state is never picked.
		IEnumerable<AdGrouping> theseGroups =  
			from t in aGroups
				where t.isDemo == GameManager.IsDemo() &&
				t.merchant == GameManager.GetMerchant() && 
				t.platform == Utils.GetKonPlatformBasic()
				select t;
		// Each ToList call re-runs the query. With ints, Random.Range excludes the upper bound, so
		// with 3 matches the index is 0, 1 or 2.
		if(theseGroups.ToList().Count > 0)
		{
			_group = theseGroups.ToList()[UnityEngine.Random.Range(0,theseGroups.ToList().Count)];
		}
		
		// With no match, the new AdGrouping is returned rather than null, so ShowAd can read its
		// fields directly.
		return _group;
	}
	
	public void OnClick_CloseAd()
    {
		// Every grouping is hidden, not only the one ShowAd picked, so the screen is cleared
		// whichever advert was shown.
		foreach(AdGrouping group in aGroups)
		{
			group.advert.SetActive(false);
			foreach(BtnToURL btnToURL in group.btnsToURLs)
			{
				btnToURL.btn.SetActive(false);
			}
		}
		
		// The loading tutorial appears and the close button is hidden before the game scene load
		// is requested, so close cannot be clicked again during loading.
		goLoadingTutorial.SetActive(true);
		btnClose.SetActive(false);
		sceneSwitcher.GetComponent<SceneSwitcher>().LoadLevel(Utils.GAMESCENES.GAME);
    }
	
	/// <summary>
	/// Each handler finds its button by exact scene name. GameObject.Find returns only active
	/// objects, so this works only after ShowAd has activated the button and set its URL.
	/// </summary>
	public void OnClick_btnDlurkMobile_Mobile()
	{
		Application.OpenURL(GameObject.Find("btnDlurkMobile_Mobile").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDlurkMobile_PCMac()
	{
		Application.OpenURL(GameObject.Find("btnDlurkMobile_PCMac").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDlurkPCMAC_AmazonKindle()
	{
		Application.OpenURL(GameObject.Find("btnDlurkPCMAC_AmazonKindle").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDlurkPCMAC_Android()
	{
		Application.OpenURL(GameObject.Find("btnDlurkPCMAC_Android").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDlurkPCMAC_Blackberry()
	{
		Application.OpenURL(GameObject.Find("btnDlurkPCMAC_Blackberry").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDlurkPCMAC_Mac()
	{
		Application.OpenURL(GameObject.Find("btnDlurkPCMAC_Mac").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDlurkPCMAC_Windows()
	{
		Application.OpenURL(GameObject.Find("btnDlurkPCMAC_Windows").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgFull_UpgradeNow()
	{
		Application.OpenURL(GameObject.Find("btnDomgFull_UpgradeNow").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgHDFull_Mac()
	{
		Application.OpenURL(GameObject.Find("btnDomgHDFull_Mac").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgHDFull_Windows()
	{
		Application.OpenURL(GameObject.Find("btnDomgHDFull_Windows").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgMobile_AmazonKindle()
	{
		Application.OpenURL(GameObject.Find("btnDomgMobile_AmazonKindle").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgMobile_Android()
	{
		Application.OpenURL(GameObject.Find("btnDomgMobile_Android").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgMobile_Blackberry()
	{
		Application.OpenURL(GameObject.Find("btnDomgMobile_Blackberry").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgMobileFromHDLite_AmazonKindle()
	{
		Application.OpenURL(GameObject.Find("btnDomgMobileFromHDLite_AmazonKindle").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgMobileFromHDLite_Android()
	{
		Application.OpenURL(GameObject.Find("btnDomgMobileFromHDLite_Android").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnDomgMobileFromHDLite_Blackberry()
	{
		Application.OpenURL(GameObject.Find("btnDomgMobileFromHDLite_Blackberry").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnZenralia_Mac()
	{
		Application.OpenURL(GameObject.Find("btnZenralia_Mac").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnZenralia_Windows()
	{
		Application.OpenURL(GameObject.Find("btnZenralia_Windows").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnKongDomgHDFull()
	{
		Application.OpenURL(GameObject.Find("btnKongDomgHDFull").GetComponent<SimpleURLButtonString>().url);
	}
	
	public void OnClick_btnKongDomgMobile()
	{
		Application.OpenURL(GameObject.Find("btnKongDomgMobile").GetComponent<SimpleURLButtonString>().url);
	}
	
	/// <summary>
	/// Every declared AdvertURLS value has its own case, so the default address is reached only for
	/// an integer cast outside the enum.
	/// </summary>
	public static string GetAdURL(AdvertURLS aURL)
	{
		//some examples of urls we use
		switch (aURL)
		{
		case AdvertURLS.DOWNHILLOMGHD: 					return "http://downhill.example/downhill-omg-hd/";
		case AdvertURLS.DOWNHILLOMGKONGREGATEHD: 		return "http://www.craftgames.example/DownHillOMG/ads/Kongregate/webKongDomg2HD.html";
		case AdvertURLS.DOWNHILLOMGKONGREGATEMOBILE: 	return "http://www.craftgames.example/DownHillOMG/ads/Kongregate/webKongDomg2Mobile.html";
		case AdvertURLS.DOWNHILLOMGMOBILE: 				return "http://downhill.example/downhill-omg-for-mobile/";
		case AdvertURLS.DOMG_LITE2FULL_FROMAMAZONKINDLE: return "http://www.amazon.com/gp/product/B00GV0YZ04";
		case AdvertURLS.DOMG_LITE2FULL_FROMGOOGLE: 		return "https://play.google.com/store/apps/details?id=com.DalmeNex.DownhillOMG2Full";
		case AdvertURLS.DOMG_LITE2FULL_FROMBLACKBERRY: 		return "http://appworld.blackberry.com/webstore/content/41581887/";
		case AdvertURLS.DLURK_FORPCMAC: 				return "http://www.desura.com/games/dungeon-lurk";
		case AdvertURLS.DLURK_FROMDESKTOP_FORMOBILE: 	return "http://studio.example/dungeon-lurk-adventures-download/";
		case AdvertURLS.DLURK_FROMAMAZONKINDLE: 		return "http://www.amazon.com/dp/B00E8HNE2C/";
		case AdvertURLS.DLURK_FROMBLACKBERRY: 			return "http://appworld.blackberry.com/webstore/content/33228890/";
		case AdvertURLS.DLURK_FROMGOOGLE: 				return "https://play.google.com/store/apps/details?id=com.DalmeNex.DungeonLurkOne";
		case AdvertURLS.ZENRALIA: 						return "http://www.desura.com/games/zenralia";
		default:										return "http://www.studio.example";
		}
	}
}

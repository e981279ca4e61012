/*
 * Builds the advert scene: a SceneSwitcher, the KONAdvertSystem root with its background, close
 * button and help labels, a loading panel with quotes, and eight advert panels. Advert makes each
 * panel and its buttons inactive. Group then pairs a panel's buttons, in child order, with links
 * and adds that pairing to ads.aGroups for one merchant, platform and lite flag. The merchant loop
 * reuses the same eight panels, so several groupings can point at one panel with different links.
 */
using System.Collections.Generic;
using UnityEngine;
using URL = KONAdvertSystem.AdvertURLS;

namespace Host {
	// The advert scene: advert groups for each merchant, platform and lite flag, the 20 advert
	// buttons, the close button, the loading tutorial and the loading panel with its tips.
	public static class AdvertScene {
		public static void Build() {
			GameObject switcher = Host.Build.Obj("SceneSwitcher");
			switcher.AddComponent<SceneSwitcher>();
			GameObject root = Host.Build.Obj("AdvertSystem");
			KONAdvertSystem ads = root.AddComponent<KONAdvertSystem>();
			ads.sceneSwitcher = switcher;
			ads.bg = Host.Build.Obj("bg", root);
			// The tutorial object is created inactive, so the label inside it stays unseen until
			// the object is switched on.
			ads.goLoadingTutorial = Host.Build.Obj("goLoadingTutorial", root, false);
			Host.Build.Label("lblLoadingTutorial", ads.goLoadingTutorial, "Loading...");
			ads.btnClose = Host.Build.Button("btnClose", root, root, "OnClick_CloseAd");
			// Keyboard help goes in the list hidden on mobile and tilt help in the list hidden
			// elsewhere, so each platform keeps only its own text.
			ads.toDisableOnMobile = new GameObject[] { Host.Build.Label("lblKeyboardHelp", root, "Arrows steer, Space jumps").gameObject };
			ads.toDisableOnNonMobile = new GameObject[] { Host.Build.Label("lblTiltHelp", root, "Tilt to steer, swipe up to jump").gameObject };

			GameObject loading = Host.Build.Obj("pnlLoading", root);
			QuotesFromPlayers quotes = loading.AddComponent<QuotesFromPlayers>();
			quotes.lblShow = Host.Build.Label("lblQuote", loading);
			quotes.btnNextQuote = Host.Build.Button("btnNextTip", loading, loading, "OnClick_NextTip");
			quotes.lblWebPlayerExperience = Host.Build.Label("lblWebPlayerExperience", loading, "Playing in the browser: the HD download runs smoother.").gameObject;

			// Each word after the panel name is a store. "Windows" here becomes
			// btnDlurkPCMAC_Windows, while a name that already starts with btn, such as
			// btnDomgFull_UpgradeNow, is kept as given.
			GameObject dlurkPCMac = Advert(root, "adDlurkPCMAC", "Windows", "Mac", "Android", "AmazonKindle", "Blackberry");
			GameObject zenralia = Advert(root, "adZenralia", "Windows", "Mac");
			GameObject domgHDFull = Advert(root, "adDomgHDFull", "Windows", "Mac");
			GameObject kong = Advert(root, "adKongregate", "btnKongDomgHDFull", "btnKongDomgMobile");
			GameObject domgMobile = Advert(root, "adDomgMobile", "Android", "AmazonKindle", "Blackberry");
			GameObject dlurkMobile = Advert(root, "adDlurkMobile", "Mobile", "PCMac");
			GameObject domgFull = Advert(root, "adDomgFull", "btnDomgFull_UpgradeNow");
			GameObject domgFromLite = Advert(root, "adDomgMobileFromHDLite", "Android", "AmazonKindle", "Blackberry");

			// Every merchant gets native-app and mobile groupings for both lite flags, plus two
			// web groupings. Only DOWNHILLOMG also gets the adZenralia native-app panel.
			foreach (Utils.MERCHANT merchant in System.Enum.GetValues(typeof(Utils.MERCHANT))) {
				bool kindle = merchant == Utils.MERCHANT.AMAZONKINDLE;
				Group(ads, false, merchant, Utils.KONPlatformBasic.NATIVE_APP, dlurkPCMac, URL.DLURK_FORPCMAC, URL.DLURK_FORPCMAC, URL.DLURK_FROMDESKTOP_FORMOBILE, URL.DLURK_FROMAMAZONKINDLE, URL.DLURK_FROMBLACKBERRY);
				if (merchant == Utils.MERCHANT.DOWNHILLOMG) Group(ads, false, merchant, Utils.KONPlatformBasic.NATIVE_APP, zenralia, URL.ZENRALIA, URL.ZENRALIA);
				Group(ads, true, merchant, Utils.KONPlatformBasic.NATIVE_APP, domgHDFull, URL.DOWNHILLOMGHD, URL.DOWNHILLOMGHD);
				// The web grouping is the same for lite and full, so each flag gets an identical
				// one.
				foreach (bool lite in new bool[] { false, true }) {
					if (merchant == Utils.MERCHANT.KONGREGATE) Group(ads, lite, merchant, Utils.KONPlatformBasic.WEB, kong, URL.DOWNHILLOMGKONGREGATEHD, URL.DOWNHILLOMGKONGREGATEMOBILE);
					else Group(ads, lite, merchant, Utils.KONPlatformBasic.WEB, domgMobile, URL.DOWNHILLOMGMOBILE, URL.DOWNHILLOMGMOBILE, URL.DOWNHILLOMGMOBILE);
				}
				// Mobile, not lite: the first button's link depends on the kindle flag, and the
				// second always points to the PC and Mac link.
				Group(ads, false, merchant, Utils.KONPlatformBasic.MOBILE, dlurkMobile, kindle ? URL.DLURK_FROMAMAZONKINDLE : URL.DLURK_FROMGOOGLE, URL.DLURK_FORPCMAC);
				// Mobile, lite: the kindle merchant gets the single-button upgrade panel, and
				// every other merchant gets the three-store panel.
				if (kindle) Group(ads, true, merchant, Utils.KONPlatformBasic.MOBILE, domgFull, URL.DOMG_LITE2FULL_FROMAMAZONKINDLE);
				else Group(ads, true, merchant, Utils.KONPlatformBasic.MOBILE, domgFromLite, URL.DOMG_LITE2FULL_FROMGOOGLE, URL.DOMG_LITE2FULL_FROMAMAZONKINDLE, URL.DOMG_LITE2FULL_FROMBLACKBERRY);
			}
		}

		// An inactive advert panel with its inactive buttons; a store name gives the button
		// btn + (the panel's name without "ad") + _ + store, as KONAdvertSystem finds them.
		static GameObject Advert(GameObject root, string name, params string[] buttons) {
			GameObject advert = Host.Build.Obj(name, root, false);
			foreach (string b in buttons) {
				// Substring(2) drops the first two letters of the panel name, which here is always
				// the "ad" prefix.
				string buttonName = b.StartsWith("btn") ? b : "btn" + name.Substring(2) + "_" + b;
				// Each button is created inactive with a SimpleURLButtonString, and its click
				// handler is named OnClick_ plus the button's name.
				Host.Build.Button(buttonName, advert, root, "OnClick_" + buttonName, false).AddComponent<SimpleURLButtonString>();
			}
			return advert;
		}

		// One advert grouping: the panel's buttons, in order, get the links given.
		static void Group(KONAdvertSystem ads, bool lite, Utils.MERCHANT merchant, Utils.KONPlatformBasic platform, GameObject advert, params URL[] urls) {
			// isDemo takes the lite flag. friendlyName is the panel's name, so groupings that
			// share a panel also share a name.
			AdGrouping group = new AdGrouping { friendlyName = advert.name, isDemo = lite, merchant = merchant, platform = platform, advert = advert };
			List<BtnToURL> links = new List<BtnToURL>();
			int i = 0;
			// Buttons are matched to urls by position among the panel's children, which are only
			// the buttons Advert made. So urls needs at least one entry per button, and any extra
			// entries are ignored.
			foreach (Transform button in advert.transform) links.Add(new BtnToURL { btn = button.gameObject, url = urls[i++] });
			group.btnsToURLs = links.ToArray();
			ads.aGroups.Add(group);
		}
	}
}

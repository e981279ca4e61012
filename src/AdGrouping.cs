/*
 * Serializable record pairing one advert object with its merchant, platform, demo flag and
 * clickable URL buttons.
 */
using System;
using UnityEngine;

[Serializable]
public class AdGrouping
{
	public string			friendlyName = string.Empty;
	public bool				isDemo;
    public Utils.MERCHANT merchant = Utils.MERCHANT.DOWNHILLOMG;
    public Utils.KONPlatformBasic platform = Utils.KONPlatformBasic.MOBILE;
    public GameObject		advert;
	public BtnToURL[]		btnsToURLs;
}

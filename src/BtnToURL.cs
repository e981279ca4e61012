/*
 * Serializable pair linking one button object to one advert URL value.
 */
using System;
using UnityEngine;

[Serializable]
public class BtnToURL 
{
	public GameObject				btn;
	public KONAdvertSystem.AdvertURLS		url;
}

/*
 * Stores booleans in PlayerPrefs as the integers 1 or 0; reading treats only 1 as true, and a
 * missing key can fall back to a caller default.
 */
using UnityEngine;

public class PlayerPrefsX 
{
	
	public static void SetBool(string name, bool booleanValue)
	{
		PlayerPrefs.SetInt(name , booleanValue ? 1 : 0);
	}
	
	
	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1 ?  true : false;
	}
	
	public static bool GetBool(string name, bool defaultValue)
	{
		if(PlayerPrefs.HasKey(name)) 
		{
			return GetBool(name);
		}
		return defaultValue;
	}	
}

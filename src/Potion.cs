/*
 * Serializable records for potion data: each PotionItem pairs a potion name with a prefab to
 * spawn, a coin cost, a rarity with a chance, and a list of trinket names with counts.
 */
using UnityEngine;
using System.Collections.Generic;
using static Utils;

[System.Serializable]
public class PotionRarity{
    public Utils.COLLECTIBLERARITY rarity;
    public float chance;
}

[System.Serializable]
public class PotionTrinketCost
{
    public COLLECTIBLEITEMNAMES trinketName;
    public int numberOfTrinkets;
}

[System.Serializable]
public class PotionItem
{	
	public Utils.PotionNames pName;
    public GameObject prefabToSpawn;
    public int coinCost;
    public PotionRarity pRarity;
    public List<PotionTrinketCost> trinketCost = new List<PotionTrinketCost>();    
}

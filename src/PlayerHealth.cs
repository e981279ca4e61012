/*
 * AdjustCurrentHealth adds the change and clamps health to 0..maxHealth, so 5 minus 10 gives 0.
 * maxHealth is kept at least 1.
 */
using UnityEngine;
public class PlayerHealth : MonoBehaviour
{
	public int maxHealth = 100;
	public int curHealth = 100;

	void Start()
	{
	}

	public void AdjustCurrentHealth(int adj)
	{
		curHealth += adj;
 
         if(curHealth < 1)
         {
             curHealth = 0;
         }

         if(curHealth > maxHealth)
         {
             curHealth = maxHealth;
         }

         if(maxHealth < 1)
         {
             maxHealth = 1;
         }

	}
}

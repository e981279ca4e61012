/*
 * Holds combat tuning shared by every attacking creature: hit and crit chances as percentages,
 * ranges, cooldown, speed floor and damage range. It also rolls randomised damage for a hit.
 */
using System;
using UnityEngine;

public class BattleHandler : MonoBehaviour
{
    #region Public Members

    public float chanceToAttackPlayer = 50.0f;
    public float chaseSpeedPercentage = 0.9f;

    public float attackCooldownTimer = 5.0f;
    public float rangeToAttackPlayer = 10.0f;
    public float rangeToChasePlayer = 100.0f;
    public float rangeShortDistanceToPlayer = 2.0f;

    public float critChance = 10.0f;
    public float critMultiplier = 2.0f;
    public float damageAmountMin = 25.0f;
    public float damageAmountMax = 50.0f;
    
	public float enemyMinSpeed = 15.0f;
	
    #endregion
	
	private void Start()
    {
		
	}

	private void Update()
    {
	
	}

    public float GetRandomDamageAmount()
    {
        // Float Range gives a uniform amount between the bounds; a crit multiplies it, so 40
        // becomes 80 with the default multiplier 2.
        var amount = UnityEngine.Random.Range(damageAmountMin, damageAmountMax);
        
        if(CanDoCrit() == true)
        {
            amount *= critMultiplier;
        }
        
        return amount;
    }

    public bool CanDoCrit()
    {
        // Integer roll 0–99; with critChance 10, rolls 0–9 succeed, one in ten.
        if(UnityEngine.Random.Range(0, 100) < critChance)
        {
            return true;
        }
        
        return false;
    }
}

/*
 * Keeps the player's hit points and the HP bar in step. Maximum health is the HEALTH and
 * BASEHEALTH skill amounts plus armorAmount, and current health is stored on the player's movement
 * component. A coroutine waits for the player, finds the UI widgets, loads health, and only then
 * lets Update redraw the bar each frame.
 */
using UnityEngine;
using System.Collections;

public class OrkHPBarHandler : MonoBehaviour {

	public UISlider slider;
	public UILabel lblHealth;

	private bool isAssigned = false;

	private float lastHP = 0;

	public float armorAmount = 0f;

	private void Start(){
		StartCoroutine(AssignObjects());
	}

	private void Update(){
		// Until the coroutine has found the slider and label, redrawing would touch unassigned
		// widgets.
		if(isAssigned){
			UpdateHealthBar();
		}
	}

	private IEnumerator AssignObjects(){
		while(GameManager.GetPlayer() == null){
			yield return null;
		}

		slider = GameObject.Find("progressBarHP").GetComponent<UISlider>();
		lblHealth = GameObject.Find("lblHealth").GetComponent<UILabel>();

		LoadPlayerHealth();
		UpdateHealthBar();
		isAssigned = true;
	}

	public void LoadPlayerHealth(){
		// The maximum includes armor but the starting current value does not: HEALTH 50,
		// BASEHEALTH 30, armor 10 gives max 90 and current 80.
		GameManager.GetPlayerMovement().SetHPMax(GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.HEALTH) +
		                                         GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.BASEHEALTH) + armorAmount);
		GameManager.GetPlayerMovement().SetHPCurrent(GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.HEALTH) +
		                                             GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.BASEHEALTH), false, false);

		UpdateHealthBar();
	}

	public void AddToCurrentArmor(float amount)
	{
		armorAmount = armorAmount + amount;

		if(amount > 0)
		{
			// Only the new amount is added to the maximum; current health is then clamped to it.
			float addedMaxHP = GameManager.GetPlayerMovement().AddToHPMax(amount);
			float addedCurrHP = GameManager.GetPlayerMovement().AddToHPCurrent(amount, true, true);

			GameManager.GetPlayerMovement().SetHPMax(addedMaxHP);

			if(addedCurrHP > addedMaxHP)
			{
				addedCurrHP = addedMaxHP;
			}

			GameManager.GetPlayerMovement().SetHPCurrent(addedCurrHP, true, true);
		}
		UpdateHealthBar();	
	}
	
	public void AddToCurrentHealth(float amount)
	{
		// The stored maximum already includes the armor.
		var maxHP = GameManager.GetPlayerMovement().GetHPMax();
		// Healing is capped at the maximum; a negative amount lowers health with no floor.
		var curHP = GameManager.GetPlayerMovement().GetHPCurrent() + amount;

		if(curHP > maxHP)
		{
			curHP = maxHP;
		}

		GameManager.GetPlayerMovement().SetHPCurrent(curHP, true, true);

		UpdateHealthBar();
	}

	public void AddToMaxHealth(float amount)
	{

		var maxHP = GameManager.GetPlayerMovement().GetHPMax() + amount;
		// The current value moves by the same amount as the maximum; a result below zero is raised
		// to 1, while exactly zero is kept.
		var curHP = GameManager.GetPlayerMovement().GetHPCurrent() + amount;

		if(curHP < 0)
		{
			curHP = 1;
		}
		GameManager.GetPlayerMovement().SetHPMax(maxHP);
		GameManager.GetPlayerMovement().SetHPCurrent(curHP, true, false);

		UpdateHealthBar();
	}

	public void UseHealthPotion(){
	}
	
	public bool ConsumeHealthBall(float addMultiplier){

		float maxHealthReal = GetMaxHealth();
		float currentHealthReal = GetCurrentHealth();

		bool consumedBall = false;
		// Returns false without changing health when already at or above the maximum, so the ball
		// is not used up.
		if(currentHealthReal < maxHealthReal){
			consumedBall = true;
			//apply 10x to the addition for the new health system [10x faster than rocket fuel]
			if(currentHealthReal + ((10f) * addMultiplier) >= maxHealthReal){
				currentHealthReal = maxHealthReal;
			}else{
				currentHealthReal += (10f) * addMultiplier;
			}

			GameManager.GetPlayerMovement().SetHPCurrent(currentHealthReal, true, false);
		}

		UpdateHealthBar();	

		return consumedBall;
	}

	public float GetCurrentHealth(){
		if(GameManager.GetPlayerMovement() != null)
		{
			return GameManager.GetPlayerMovement().GetHPCurrent();
		}
		else
		{
			return 0;
		}
	}

	public float GetMaxHealth(){
		// The cast to int truncates: 12.7 + 5 + 0 gives 17.
		float maxHealth = (int)(GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.HEALTH) +
			GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.BASEHEALTH) + armorAmount);
		return maxHealth;
	}

	public void UpdateHealthBar(){

		float maxHealthReal = (int)(GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.HEALTH) + 
							  	GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.BASEHEALTH) + armorAmount);
		float currentHealthReal = GameManager.GetPlayerMovement().GetHPCurrent();

		// The widgets are only rewritten when health has changed since the last call.
		if(currentHealthReal != lastHP){

			if(currentHealthReal > 0){
				slider.value = currentHealthReal/maxHealthReal;
				// A positive value below one still shows as 1 in the label, so a living player
				// never reads 0.
				if(((int)currentHealthReal) == 0){
					currentHealthReal = 1;
				}
				lblHealth.text = ((int)currentHealthReal).ToString();
			}
			else{
				slider.value = 0;
				lblHealth.text = "0";
			}
		}

		lastHP = currentHealthReal;
	}

	public void RestoreFullHealth(){

		float maxHealth = (int)(GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.HEALTH) +
			GameManager.GetSkillsHandler().GetCurrentSkillAmountReal(Utils.SkillsNames.BASEHEALTH) + armorAmount);

		GameManager.GetPlayerMovement().SetHPCurrent(maxHealth, true, false);
		UpdateHealthBar();
	}


}

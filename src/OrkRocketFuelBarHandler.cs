/*
 * Tracks the rocket fuel level and draws it on a fuel bar. Capacity comes from the equipped
 * vehicle's tank size scaled by a base plus a bonus, and fuel is raised by pickups and direct
 * additions, always capped at that capacity. A coroutine waits for the player, then finds the bar
 * and starts with a full tank.
 */
using System.Collections;
using UnityEngine;

public class OrkRocketFuelBarHandler : MonoBehaviour {

	public UISlider slider;
	public PlayerMovement pMove;

	public float rocketBoostBase = 1f;
	public float maxFuelBase = 20f;
	public float maxFuelBonus = 1f;
	public float rocketFuelConsumptionRate = 1f;
	public float coinMultiplierRate = 1f;

	public float curRocketFuelLevel;
	public float curMaxFuelLevel;

	private float lastRocketFuelLevel = 0;

	public bool deleteGravitySkill = false;

	private void Start(){
		StartCoroutine(AssignObjects());
	}
	
	// Update is called once per frame
	private void Update () {
		// Acting on the flag clears it, so the skill reset runs once each time the flag is set.
		if(deleteGravitySkill){
			deleteGravitySkill = false;
			DeleteGravitySkill();
		}
		UpdateRocketFuelBar();
	}

	private void DeleteGravitySkill(){
		Utils.SetSkillAmount(Utils.SkillsNames.GRAVITY, 0);
	}

	private IEnumerator AssignObjects(){
		while(GameManager.GetPlayer() == null){
			yield return null;
		}
		
		// The bar is optional; while slider is null, UpdateRocketFuelBar changes nothing.
		if (GameObject.Find("ProgressBarRocketFuel") != null)
        {
			slider = GameObject.Find("ProgressBarRocketFuel").GetComponent<UISlider>();
		}
		
		pMove = GameManager.GetPlayer().GetComponent<PlayerMovement>();
		curRocketFuelLevel = GetMaxFuelCapacity();
		UpdateRocketFuelBar();
	}

	public void AddToCurrentFuel(float amount)
	{
		var newFuelAmt = curRocketFuelLevel + amount;

		if(newFuelAmt > GetMaxFuelCapacity())
		{
			newFuelAmt = GetMaxFuelCapacity();
		}
		curRocketFuelLevel = newFuelAmt;
		UpdateRocketFuelBar();
	}

	public void AddToMaxFuel(float amount)
	{
		maxFuelBonus = maxFuelBonus + amount;
		// The fill ratio changes with the maximum, so the bar is redrawn though the level did not.
		lastRocketFuelLevel = float.NaN;
		UpdateRocketFuelBar();
	}

	public bool ConsumeYellowBall(float addMultiplier){

		bool consumedBall = false;
		if(curRocketFuelLevel < GetMaxFuelCapacity()){
			consumedBall = true;
			//add 10 fuel by default
			if(curRocketFuelLevel + ((10f) * addMultiplier) >= GetMaxFuelCapacity()){
				curRocketFuelLevel = GetMaxFuelCapacity();
			}else{
				curRocketFuelLevel += (10f) * addMultiplier;
			}
		}
		UpdateRocketFuelBar();	
		return consumedBall;
	}

	public float GetMaxFuelCapacity(){
		if (pMove)
		{
			// Tank size 1.5 with base 20 and bonus 1 gives 31. Without pMove the last computed
			// value is returned, which is 0 before any computation.
			curMaxFuelLevel = (maxFuelBase * pMove.equippedVehicle.fuelTankSize) + maxFuelBonus;
		}
		
		return curMaxFuelLevel;
	}

	public void UpdateRocketFuelBar(){
		var rocketFuelMax = GetMaxFuelCapacity();
		if(slider != null && curRocketFuelLevel != lastRocketFuelLevel){

			if(curRocketFuelLevel > 0)
			{
				slider.value = curRocketFuelLevel / rocketFuelMax;
			}else{
				slider.value = 0;
			}
			lastRocketFuelLevel = curRocketFuelLevel;
		}

	}

	public void RestoreFullFuel(){
		curRocketFuelLevel  = GetMaxFuelCapacity();
		UpdateRocketFuelBar();
	}


	public bool CanUseRockets(){

		// Any positive amount allows rockets; zero or below does not.
		if(curRocketFuelLevel > 0){
			return true;
		}

		return false;
	}
}

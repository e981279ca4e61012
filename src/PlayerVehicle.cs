/*
 * Sets up the player's sled once, at Start. It looks up the skid-mark renderer and six voice audio
 * generators. It then shows or hides listed objects, sets the skid-mark width and sets the voice
 * pitch range for whichever vehicle is selected. Start fixes the order: AssignObjects has to run
 * first because the skid-mark and audio steps read the references it fills.
 */
using UnityEngine;
using System.Collections.Generic;
using static Utils;

public class PlayerVehicle : MonoBehaviour 
{
	public List<GameObject> objectsToHideOnYetiChange = new List<GameObject>();
	
	public GameObject	vehicleToManage;
	public VehicleNames	vehicleName;
	public GameObject	player;
	public GameObject	sledder;
	
	public Skidmarks skidmarks;

	public List<RandomAudioGenerator> audioVoices = new List<RandomAudioGenerator>();
	
	/// <summary>
	/// Appends to audioVoices rather than replacing it, so entries set in the Inspector stay and a
	/// second call would add the six generators again. A scene object named SkidMarks with a
	/// Skidmarks component must exist, or the first line throws on the null that Find returns.
	/// </summary>
	public void AssignObjects()
	{
		skidmarks = GameObject.Find("SkidMarks").GetComponent<Skidmarks>();
		
		audioVoices.Add(GameObject.Find("Audio_Coin_Voices").GetComponent<RandomAudioGenerator>());
		audioVoices.Add(GameManager.GetAudioTrinketVoices());
		audioVoices.Add(GameManager.GetAudioAchievementVoices());
		audioVoices.Add(GameManager.GetAudioHighSpeedVoices());
		audioVoices.Add(GameManager.GetAudioHurtVoices());
		audioVoices.Add(GameManager.GetAudioFlyingVoices());
	}

	// Use this for initialization
	void Start () 
	{
		AssignObjects();
		ConfigureRockets();
		ConfigureHiddenObjects();
		ConfigureSkidMarks();
		ConfigureAudio();
	}

	
	private void ConfigureRockets()
	{
		if (vehicleName != VehicleNames.YETISLED && vehicleName != VehicleNames.ROCKETSLEDMARKII && vehicleName == VehicleNames.ROCKETSLED)
		{
		}
	}
	
	// only show these objects if we're not in the yeti sled
	private void ConfigureHiddenObjects()
	{
		// The same list is switched off for the yeti sled and on for every other vehicle, so each
		// object's state follows the current vehicle whatever it was in the scene.
		if (vehicleName == VehicleNames.YETISLED)
		{
			foreach(GameObject curObj in objectsToHideOnYetiChange)
			{
				curObj.SetActive(false);
			}
		}
		else
		{
			foreach(GameObject curObj in objectsToHideOnYetiChange)
			{
				curObj.SetActive(true);
			}
		}
	}
	
	// set the skid mark width for the current sled
	private void ConfigureSkidMarks()
	{
		if (vehicleName == VehicleNames.SKELETONSLED)
		{
			skidmarks.markWidth = .4f;
		}
		else if (vehicleName == VehicleNames.YETISLED)
		{
			skidmarks.markWidth = 2.5f;
		}
		else
			skidmarks.markWidth = 1;
	}
	
	private void ConfigureAudio()
	{
		// The yeti sled gets a pitch range of .4 to .45, well below the 1 to 1.1 used by every
		// other vehicle; this applies to each generator gathered in AssignObjects, including any
		// that were added in the Inspector.
		if (vehicleName == VehicleNames.YETISLED)
		{
			foreach(RandomAudioGenerator rag in audioVoices)
			{
				rag.pitchMin = .4f;
				rag.pitchMax = .45f;
			}
		}
		else
		{
			foreach(RandomAudioGenerator rag in audioVoices)
			{
			rag.pitchMin = 1;
			rag.pitchMax = 1.1f;
			}
		}
	}
}

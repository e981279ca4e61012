/*
 * Starts a chosen music track when the player walks into this object's trigger. On entry it
 * silences both music generators, then asks the handler generator to play the track picked in the
 * inspector, optionally destroying this object so the trigger fires once.
 */
using UnityEngine;


[AddComponentMenu("Lurk/Music Selector")]
public class MusicSelector : MonoBehaviour {

	private RandomAudioGenerator audioMusicHandler;
	private RandomAudioGenerator audioMusicSelector;

	/// <summary>
	/// The selected value's position in this list is passed to the generator as an index, so
	/// reordering or inserting names changes which track plays.
	/// </summary>
	public enum SONGNAME { ActionComing, Creepy, DistortedDream, Drama, FamilyMatters, HeightenedAwareness, HighAction, IWantThatFeelingBack, Lamenting, MiddleOfEpicEvents,
		MixedFeelings, Mysterious, NESAdventure, NeutralFeelings, PastTense, Puzzle, RealizingEverythingYouKnowIsWrong, Sad, Suspenseful, TheBeastIsComing,
		AndrewJHelpless, DishonoredByAll, Kontram, LetTheDungeonsBegin, AKnightsTale, ANightAndACave, BloodyBattlefield, MonstersAndBeasts, MysteryForest, PathOfHeroes,
		RetroVillageStyle, TeamCelebration, TheEvilEmperor, TheGreenFields, ThePalace};

	public SONGNAME songName;

	public bool destroyGameObjectOnTrigger;

	private void Awake(){
		// Both objects must exist by these exact names when this component wakes, or the lookups
		// fail.
		audioMusicHandler = GameObject.Find("Audio_MusicHandler").GetComponent<RandomAudioGenerator>();
		audioMusicSelector = GameObject.Find("Audio_MusicSelector").GetComponent<RandomAudioGenerator>();
	}

	private void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){

			if(audioMusicHandler.IsPlaying()){
				audioMusicHandler.StopPlaying();
			}

			if(audioMusicSelector.IsPlaying()){
				audioMusicSelector.StopPlaying();
			}

			// Both generators are stopped first so the new track does not overlap whatever either
			// was playing.
			PlaySong();

			if(destroyGameObjectOnTrigger){
				Destroy(gameObject);
			}
		}
	}

	private void PlaySong(){
		audioMusicHandler.PlayAudioSpecific(false, (int)songName, 1, 1, false, 1, 1);
	}



}

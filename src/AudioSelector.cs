/*
 * Switches music when the player enters this trigger. Both shared music players are stopped, then
 * the chosen song plays on the music handler. The trigger object can destroy itself afterwards so
 * it fires only once.
 */
using UnityEngine;

[AddComponentMenu("Lurk/Music Selector")]
public class AudioSelector : MonoBehaviour
{

    RandomAudioGenerator audioMusicHandler;
    RandomAudioGenerator audioMusicSelector;

    public SONGNAME songName;
    public bool destroyGameObjectOnTrigger;

    /// <summary>
    /// Each name's numeric value is passed as an int to PlayAudioSpecific, so reordering or
    /// inserting names changes the value each song sends.
    /// </summary>
    public enum SONGNAME
    {
        ActionComing = 0, Creepy, DistortedDream, Drama, FamilyMatters, HeightenedAwareness, HighAction,
        IWantThatFeelingBack, Lamenting, MiddleOfEpicEvents, MixedFeelings, Mysterious, NESAdventure, NeutralFeelings, PastTense,
        Puzzle, RealizingEverythingYouKnowIsWrong, Sad, Suspenseful, TheBeastIsComing, AndrewJHelpless, DishonoredByAll, Kontram,
        LetTheDungeonsBegin, AKnightsTale, ANightAndACave, BloodyBattlefield, MonstersAndBeasts, MysteryForest, PathOfHeroes, RetroVillageStyle,
        TeamCelebration, TheEvilEmperor, TheGreenFields, ThePalace
    }

    void Awake()
    {
        // Both players are found by object name once in Awake, so the objects must exist in the
        // scene by then or GetComponent is called on null.
        audioMusicHandler = GameObject.Find("Audio_MusicHandler").GetComponent<RandomAudioGenerator>();
        audioMusicSelector = GameObject.Find("Audio_MusicSelector").GetComponent<RandomAudioGenerator>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (audioMusicHandler.IsPlaying())
            {
                audioMusicHandler.StopPlaying();
            }
            if (audioMusicSelector.IsPlaying())
            {
                audioMusicSelector.StopPlaying();
            }
            PlaySong();
            if (destroyGameObjectOnTrigger)
            {
                Destroy(gameObject);
            }
        }        
    }

    void PlaySong()
    {
        // The song always plays on the handler, never on the selector, even though both were
        // stopped above.
        audioMusicHandler.PlayAudioSpecific(false, (int)songName, 1f, 1f, false, 1f, 1f);
    }
}

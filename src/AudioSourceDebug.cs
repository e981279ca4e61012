using UnityEngine;

/// <summary>
/// Mirrors the AudioSource state into inspector-visible fields every frame; requires an AudioSource
/// on the object.
/// </summary>
public class AudioSourceDebug : MonoBehaviour
{
    public bool isPlaying;
    public float timePosition;

    // Update is called once per frame
    void Update()
    {
        isPlaying = audio.isPlaying;
        timePosition = audio.time;
    }
}

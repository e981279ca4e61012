/*
 * Sweeps the attached AudioSource's pitch up and down between randomly drawn low and high targets,
 * and fades its volume up once at start. The rising and falling coroutines start each other in
 * turn, and each turn draws a new sweep rate.
 */
using System;
using System.Collections;
using UnityEngine;

public class AudioWindAmbience : MonoBehaviour
{
	#region Public Members

	public float lowPitch = 0.4f;
	public float highPitch = 1.2f;
	public float targetLowPitch = 1.0f;
	public float targetHighPitch = 1.0f;
	public float timeToChangePitch = 1f;
	public float minTime = 0.3f;
	public float maxTime = 1f;

	#endregion
	
	private void Start()
	{
		targetLowPitch = UnityEngine.Random.Range(lowPitch, highPitch);
        // Drawn from targetLowPitch upward, so the high target is never below the low one; with
        // 0.4–1.2 and a low of 0.8, the high lands in 0.8–1.2.
        targetHighPitch = UnityEngine.Random.Range(targetLowPitch, highPitch);

		StartCoroutine(DoAmbientSoundUp());
		StartCoroutine(DoVolumeUp());
	}

	private IEnumerator DoVolumeUp()
	{
		// Lerp toward 0.3 only approaches it, so stopping at 0.25 is what lets this loop end.
		while(audio.volume < 0.25f)
		{
			yield return null;
			audio.volume = Mathf.Lerp(audio.volume, 0.3f, Time.deltaTime * (timeToChangePitch / 6.0f));
		}
	}

	private IEnumerator DoAmbientSoundUp()
	{
		// Ends within 0.1 of the target because Lerp approaches it without reaching it.
		while(audio.pitch < targetHighPitch - 0.1f)
		{
			audio.pitch = Mathf.Lerp(audio.pitch, targetHighPitch, Time.deltaTime * timeToChangePitch);
			yield return null;
		}

		SetNewTimeToPlayPitch();
		StartCoroutine(DoAmbientSoundDown());		
	}

	private IEnumerator DoAmbientSoundDown()
	{
		while(audio.pitch > targetLowPitch + 0.1f)
		{
			audio.pitch = Mathf.Lerp(audio.pitch, targetLowPitch, Time.deltaTime * timeToChangePitch);
			yield return null;
		}

		targetLowPitch = UnityEngine.Random.Range(lowPitch, highPitch);
        targetHighPitch = UnityEngine.Random.Range(targetLowPitch, highPitch);

		SetNewTimeToPlayPitch();
		StartCoroutine(DoAmbientSoundUp());
	}

	public void SetNewTimeToPlayPitch()
	{
		timeToChangePitch = UnityEngine.Random.Range(minTime, maxTime);
	}
}

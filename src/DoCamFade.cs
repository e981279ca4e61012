/*
 * On Start, runs CameraFade.StartAlphaFade with fadeColor over timeToFade seconds; OnComplete is
 * empty.
 */
using UnityEngine;
using Holoville.HOTween;

public class DoCamFade : MonoBehaviour {

    public Color fadeColor = Color.black;
    public float timeToFade = 10f;


	void Start ()
	{

        CameraFade.StartAlphaFade(fadeColor, true, timeToFade);

	}

    void OnComplete()
    {

    }
}	

using UnityEngine;
using System.Collections;

public class FootstepsFromVelocity : MonoBehaviour
{
    private CharacterController cc;
    private bool isUpdatingFootsteps = false;
    public float stepLength = 0.28f;

    private IEnumerator PlayFootsteps()
    {
        float vel = cc.velocity.magnitude;

        // One step per stepLength travelled, so the wait shrinks as speed grows: stepLength 0.28
        // waits 0.28 seconds at speed 1 and about 0.09 at speed 3. Below speed 0.3, where no step
        // plays, it waits as at 0.3.
        float waitTime = stepLength / Mathf.Max(vel, .3f);
        Debug.Log(stepLength);
        yield return new WaitForSeconds(waitTime);
        // Uses the speed measured before the wait, while the grounded check happens after it.
        if (cc.isGrounded && vel > .3)
        {
            // Pitch lands between 0.92 and 1.1 to vary each step.
            audio.pitch = 0.9f + 0.2f * Random.Range(.1f, 1);
            audio.Play();
        }
        else
            audio.Stop();
        // Lets Update start the next footstep cycle.
        isUpdatingFootsteps = false;
    }

    void Awake()
    {
        
        cc = transform.GetComponent<CharacterController>();
    }

    void Update()
    {
        // Only one footstep coroutine runs at a time.
        if (!isUpdatingFootsteps)
        {
            isUpdatingFootsteps = true;
            StartCoroutine(PlayFootsteps());
        }
    }
}

/*
 * Places a snow emitter the same way for any assigned object and uses fixed configured velocities
 * instead of player speed.
 */
using System;
using UnityEngine;
using Benchy;

public class SnowFollowPlayerTrailer : MonoBehaviour {
	public GameObject goToFollow;
	public float xPositionOffset;
    public float yPositionOffset            = 20.0f;
	public float zPositionOffset            = -20.0f;

	public float yVel                       = 30.0f;
	public float xVel                       = 30.0f;
	public float zVel                       = 30.0f;

	public ParticleEmitter pEmit;

    void LateUpdate()
	{			
		transform.position = new Vector3( goToFollow.gameObject.transform.position.x + xPositionOffset, goToFollow.gameObject.transform.position.y + yPositionOffset, goToFollow.gameObject.transform.position.z + zPositionOffset );

		// With the default yVel of 30 this draws 20 to 40, which becomes -20 to -40 after
		// negation. z is drawn from zVel plus or minus 10, and x stays at xVel.
		var randYvel = UnityEngine.Random.Range( ( yVel - 10.0f ), ( yVel + 10.0f ) );
		
		randYvel *= -1;

		pEmit.worldVelocity = new Vector3( xVel, randYvel, UnityEngine.Random.Range( zVel - 10.0f, zVel + 10.0f ) );
	}
}

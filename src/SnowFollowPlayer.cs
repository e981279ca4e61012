/*
 * Keeps a snow emitter at a fixed offset from the player and drives the particles' world velocity
 * from the player's speed. While no PlayerMovement is cached, LateUpdate starts one FindPlayer
 * coroutine, guarded by isFindingPlayer. That coroutine waits for the player to exist and then
 * caches its PlayerMovement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Benchy;
using System.Collections;

public class SnowFollowPlayer : MonoBehaviour {
	public PlayerMovement	pMove;
	public float xPositionOffset;
    public float yPositionOffset            = 20.0f;
	public float zPositionOffset            = -20.0f;

	public float yVel                       = 30.0f;

	private bool isFindingPlayer;

	public ParticleEmitter pEmit;

	public  bool usePlayerVelocity;

    IEnumerator FindPlayer()
    {
        while ( GameManager.GetPlayer() == null )
        {
            yield return null;            
        }

        if ( GameManager.GetPlayer().GetComponent<PlayerMovement>() != null )
        {
            pMove = GameManager.GetPlayer().GetComponent<PlayerMovement>();
        }

        // Cleared even if no PlayerMovement was found, so the next LateUpdate starts a new search.
        isFindingPlayer = false;        
    }

	void LateUpdate()
	{
		if ( pMove != null )
		{
			transform.position = new Vector3( pMove.gameObject.transform.position.x + xPositionOffset, pMove.gameObject.transform.position.y + yPositionOffset, pMove.gameObject.transform.position.z + zPositionOffset );

			var randYvel = UnityEngine.Random.Range( ( yVel - 10.0f ), ( yVel + 10.0f ) );

			// The bonuses add up: at curVel 120 the fall speed gains 10 + 20 = 30 on top of the
			// random 20 to 40 base.
			if ( pMove.curVel > 50.0f )
			{
				randYvel += 10.0f;
			}
			if ( pMove.curVel > 100.0f )
			{
				randYvel += 20.0f;
			}
			if ( pMove.curVel > 150.0f )
			{
				randYvel += 30.0f;
			}
			if ( pMove.curVel > 200.0f )
			{
				randYvel += 40.0f;
			}
			if ( pMove.curVel > 250.0f )
			{
				randYvel += 50.0f;
			}
			if ( pMove.curVel > 300.0f )
			{
				randYvel += 60.0f;
			}

			// Negated so the snow falls; z is forward speed plus or minus 10.
			randYvel *= -1;

			pEmit.worldVelocity = new Vector3( pMove.rigidbody.velocity.x, randYvel, UnityEngine.Random.Range( pMove.curVel - 10.0f, pMove.curVel + 10.0f ) );
		}
		else
		{
			if ( !isFindingPlayer )
			{
				isFindingPlayer = true;
				StartCoroutine( FindPlayer() );
			}
		}
	}
}

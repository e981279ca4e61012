/*
 * Turns this object toward a target every LateUpdate, easing or snapping. When no target is set,
 * it takes the player's transform, else the ragdoll's, and checks again each frame until one
 * exists.
 */
using System;
using UnityEngine;
using Benchy;

public class SmoothLookAtPlayer : MonoBehaviour {
	public Transform target;
	public float dampingMin = 1.5f;
	public float dampingMax = 2f;
	public bool smooth = true;
	public bool useRandomDamping = true;

	void LateUpdate () 
	{
		if (target) 
		{			
			if ( smooth )
			{
				var rotation = Quaternion.LookRotation( target.position - transform.position );
				var dumper = dampingMin;
				if ( useRandomDamping )
				{
					dumper = UnityEngine.Random.Range( dampingMin, dampingMax );
				}
				// The Slerp factor is deltaTime times damping: at 60 fps with damping 1.5 that is
				// about 0.025, so each frame covers about 2.5% of the remaining angle.
				transform.rotation = Quaternion.Slerp( transform.rotation, rotation, Time.deltaTime * dumper );
			}
			else
			{
				// Snapping points the local back axis, not forward, at the target.
				transform.rotation = Quaternion.FromToRotation( -Vector3.forward, ( new Vector3(target.position.x, target.position.y,  target.position.z) - transform.position ).normalized );
			}
		}
		else
		{
			if ( GameManager.GetPlayer() != null )
			{
				target = GameManager.GetPlayer().transform;
			}
			else if ( GameManager.GetRagDoll() != null )
			{
				target = GameManager.GetRagDoll().transform;
			}
		}
	}
}

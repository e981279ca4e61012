/*
 * Drives one creature that chases and attacks the player. Update polls every frame and starts
 * timed coroutines, each guarded by a bool flag: a growl every ten seconds, a run-speed refresh
 * every second, an attack cooldown, and a short-delay ground check that restarts the run
 * animation. While attack is on cooldown or the creature is airborne, DoChase moves it with the
 * CharacterController. Tuning values and damage come from the shared BattleHandler. When the
 * player is flagged smelly the creature stops chasing and attacking and slides instead.
 */
using System;
using System.Collections;
using UnityEngine;

public class BattleAttack : MonoBehaviour
{
    #region Public Members

    public AnimationClip[] runAnimations;
    public AnimationClip[] attackAnimations;
    public AnimationClip[] slideAnimations;
    public AudioClip[] audioYetiClips;

    public bool canAttack = true;
    public bool isChasing;
    public float gravity = 9.0f;
    public float minPitch = 0.6f;
    public float maxPitch = 2.0f;

    public CharacterController cc;

    private Vector3 moveDirection = Vector3.zero;
    public float runSpeed = 1.0f;

    private bool isSettingSpeed;
    private bool isCheckingNormal;
    public float distanceToGround = 10.0f;
    public LayerMask layerMask;
    public Vector3 ccCenter = new Vector3(0.0f, 2.5f, 0.0f);
    public Vector3 ccSitting = new Vector3(0.0f, 1.0f, 0.0f);

    private bool isPlayingYetiSound;

    public GameObject yetiLeftHand;
    public GameObject yetiRightHand;
    public GameObject yetiPelvis;

    #endregion

    private void Awake()
    {
        cc = this.gameObject.GetComponent<CharacterController>();
        // Marked as playing, so Update does not start a second growl loop beside this one.
        isPlayingYetiSound = true;
        StartCoroutine(PlayYetiSoundRandomly());
    }

    /// <summary>
    /// Clears isSettingSpeed at the end so Update starts the next refresh. With no player, the flag
    /// clears at once and it retries next frame.
    /// </summary>
    private IEnumerator SetSpeed()
    {
        if(GameManager.GetPlayer() != null)
        {
            yield return new WaitForSeconds(1.0f);

            // Follows the player's current speed. With curVel 20 and a percentage of 0.9, runSpeed
            // is 18; with curVel 10 it would be 9, so the floor below raises it to enemyMinSpeed
            // (15 by default).
            runSpeed = (GameManager.GetPlayerMovement().curVel * GameManager.GetBattleHandler().chaseSpeedPercentage);

            if(runSpeed < GameManager.GetBattleHandler().enemyMinSpeed)
            {
                runSpeed = GameManager.GetBattleHandler().enemyMinSpeed;
            }
        }

        isSettingSpeed = false;
    }

    private IEnumerator PlayYetiSoundRandomly()
    {
        // One growl per run, ten seconds apart. Clearing the flag lets Update start the next one.
        yield return new WaitForSeconds(10.0f);
        audio.pitch = UnityEngine.Random.Range(minPitch, maxPitch);

        audio.PlayOneShot(audioYetiClips[UnityEngine.Random.Range(0, audioYetiClips.Length)]);
        isPlayingYetiSound = false;
    }

    private void Update()
    {
        if (isPlayingYetiSound == false)
        {
            isPlayingYetiSound = true;
            StartCoroutine(PlayYetiSoundRandomly());
        }

        if (isSettingSpeed == false)
        {
            isSettingSpeed = true;
            StartCoroutine(SetSpeed());
        }

        // Attacks only when the cooldown has ended and the creature is grounded; otherwise it
        // chases this frame.
        if (canAttack == true && cc.isGrounded == true)
        {
            canAttack = false;
            StartCoroutine(ResetAttackTimer(GameManager.GetBattleHandler().attackCooldownTimer));
            DoAttack();
        }
        else
        {
            // DoChase clears isChasing before it returns, so in practice this runs every frame
            // that does not attack.
            if(isChasing == false)
            {
                isChasing = true;
                DoChase();

                if (isCheckingNormal == false)
                {
                    isCheckingNormal = true;
                    StartCoroutine(CheckforSlide());
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.1 s, then restarts the run animation if ground lies within distanceToGround below.
    /// isCheckingNormal keeps only one check pending at a time.
    /// </summary>
    private IEnumerator CheckforSlide()
    {
        yield return new WaitForSeconds(0.1f);

        RaycastHit hit;
        
        if (Physics.Raycast(this.transform.position, -Vector3.up, out hit, distanceToGround, layerMask))
        {
            PlayMoveAnimation();
        }
        
        isCheckingNormal = false;
    }

    private IEnumerator ResetAttackTimer(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        canAttack = true;
    }

    public void DoChase()
    {
        if (GameManager.GetPlayer() != null && GameManager.GetPlayerMovement() != null)
        {
            if(GameManager.GetPlayerMovement().isSmellyOrStinky == false)
            {
                // Moves toward the player only inside rangeToChasePlayer and outside
                // rangeShortDistanceToPlayer. Up close it stops the run animations and stands.
                // Beyond chase range it stops every animation and stands.
                if (Utils.IsDistanceTooFar(this.transform.position, GameManager.GetPlayer().transform.position, GameManager.GetBattleHandler().rangeToChasePlayer) == false)
                {
                    if (Utils.IsDistanceTooFar(this.transform.position, GameManager.GetPlayer().transform.position, GameManager.GetBattleHandler().rangeShortDistanceToPlayer) == true)
                    {
                        Vector3 dir = GameManager.GetPlayer().transform.position - this.transform.position;
                        var mag = dir.magnitude;
                        // Normalises the direction, so speed comes from runSpeed alone.
                        moveDirection = dir / mag;

                        moveDirection *= runSpeed;
                    }
                    else
                    {
                        StopRunning();
                        moveDirection = Vector3.zero;
                    }
                }
                else
                {
                    StopFunctioning();
                    moveDirection = Vector3.zero;
                }

                // Runs on every branch; a creature that stopped or is out of chase range keeps only
                // the pull to the ground.
                moveDirection = CheckGround();

                if (!cc.isGrounded)
                {
                    // Gravity builds only while the controller reports not grounded, and Move
                    // scales the whole vector by deltaTime.
                    moveDirection.y -= (gravity * Time.deltaTime);
                }

                cc.Move(moveDirection * Time.deltaTime);
            }
            else
            {
                // Smelly-player branch: stops running and plays a slide. moveDirection is not
                // reset here, so the gravity subtracted each airborne frame carries over from
                // frame to frame.
                StopRunning();
                PlaySlideAnimation();

                if (!cc.isGrounded)
                {
                    moveDirection.x = 0.01f;
                    moveDirection.z = 0.01f;
                    moveDirection.y -= (gravity * Time.deltaTime);
                }

                cc.Move(moveDirection * Time.deltaTime);
            }
        }

        isChasing = false;
    }

    private void StopRunning()
    {
        // Animation.Stop with no arguments stops every clip on the component, not only the run
        // clip it found playing.
        foreach(AnimationClip anim in runAnimations)
        {
            if(animation.IsPlaying(anim.name))
            {
                animation.Stop();
            }
        }
    }

    private void StopSliding()
    {
        foreach (AnimationClip anim in slideAnimations)
        {
            if (animation.IsPlaying(anim.name))
            {
                animation.Stop();
            }
        }
    }

    private void PlayRunningAnimation()
    {
        // Starts a random run clip only when nothing is playing, so a running attack or other clip
        // is not cut off.
        if (animation.isPlaying == false)
        {
            cc.center = ccCenter;

            int random = UnityEngine.Random.Range(0, runAnimations.Length);
            animation.Play(runAnimations[random].name);
        }
    }

    private Vector3 CheckGround()
    {
        RaycastHit hit;

        // The ray starts at the creature's position.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, distanceToGround + 50000.0f, layerMask))
        {
            // Pushes the vertical move down by the ground normal's y; flat ground (normal y = 1)
            // lowers y by 1. The method returns the same field it changed.
            moveDirection.y -= hit.normal.y;
        }

        return moveDirection;
    }

    public void PlayMoveAnimation()
    {
        if (GameManager.GetPlayer() != null && GameManager.GetPlayerMovement() != null && GameManager.GetPlayerMovement().isSmellyOrStinky == false)
        {
            // Restores the standing collider centre, which PlaySlideAnimation lowers.
            cc.center = ccCenter;

            // Scales playback with chase speed; runSpeed 16 plays at normal speed, and 15 plays at
            // 0.9375.
            var animSpeed = runSpeed / 16.0f;

            foreach (AnimationClip anim in runAnimations)
            {
                animation[anim.name].speed = animSpeed;
            }

            // Sliding is stopped first so the idle check in PlayRunningAnimation can pass.
            StopSliding();
            PlayRunningAnimation();
        }
    }

    private void PlaySlideAnimation()
    {
        if(animation.isPlaying == false)
        {
            // Lowers the collider centre to the sitting position while sliding.
            cc.center = ccSitting;

            int random = UnityEngine.Random.Range(0, slideAnimations.Length);
            animation.Play(slideAnimations[random].name);
        }
    }

    public void DoAttack()
    {
        if (GameManager.GetPlayer() != null)
        {
            if (Utils.IsDistanceTooFar(this.transform.position, GameManager.GetPlayer().transform.position, GameManager.GetBattleHandler().rangeToAttackPlayer) == false && GameManager.GetPlayerMovement().isSmellyOrStinky == false)
            {
                int random = UnityEngine.Random.Range(0, attackAnimations.Length);
                animation.Play(attackAnimations[random].name);
                
                // Integer Range excludes its upper bound, so the roll is 0–99; with
                // chanceToAttackPlayer 50, rolls 0–49 hit.
                if(UnityEngine.Random.Range(0, 100) < GameManager.GetBattleHandler().chanceToAttackPlayer)
                {
                    // The growl uses a fresh random pitch each time.
                    audio.pitch = UnityEngine.Random.Range(minPitch, maxPitch);
                    audio.PlayOneShot(audioYetiClips[UnityEngine.Random.Range(0, audioYetiClips.Length)]);

                    GameManager.GetPlayerMovement().DoDamage(GameManager.GetBattleHandler().GetRandomDamageAmount());

                    PlayFXAttack();
	            }
                else
                {
                    PlayFXMiss();
                }
            }
        }
    }

    private void PlayFXMiss()
    {
        // Misses pick one of five effects; their lifespans are random between 10 and 30.
        Utils.FxName[] ranFx = { Utils.FxName.ChainsawCutBase, Utils.FxName.ClawBase, Utils.FxName.ClawComboBase, Utils.FxName.PoisonFumeBase, Utils.FxName.WindBlastBase };
        var fxName = ranFx[UnityEngine.Random.Range(0, ranFx.Length)];

        var ranLifespan = UnityEngine.Random.Range(10.0f, 30.0f);
        
        // The poison fume spawns once at the pelvis. Other effects spawn twice, once at each hand,
        // each passing that hand's object.
        if(fxName == Utils.FxName.PoisonFumeBase)
        {
            // The fume is turned 90 degrees from the pelvis; the pelvis itself keeps its rotation.
            GameManager.GetFxCaster().SpawnFX(fxName, true, true, ranLifespan, yetiPelvis.transform.position, yetiPelvis.transform.rotation * Quaternion.Euler(0.0f, 90.0f, 0.0f), yetiPelvis);
        }
        else
        {
            GameManager.GetFxCaster().SpawnFX(fxName, true, true, ranLifespan, yetiLeftHand.transform.position, yetiLeftHand.transform.rotation, yetiLeftHand);
            GameManager.GetFxCaster().SpawnFX(fxName, true, true, ranLifespan, yetiRightHand.transform.position, yetiRightHand.transform.rotation, yetiRightHand);
        }
    }

    private void PlayFXAttack()
    {
        Utils.FxName[] ranFx = { Utils.FxName.ManaRitual, Utils.FxName.IceExplosionBase };
        var fxName = ranFx[UnityEngine.Random.Range(0, ranFx.Length)];

        var ranLifespan = UnityEngine.Random.Range(10.0f, 30.0f);

        // Hit effects start at the hands but pass the player object. A shorter bite effect then
        // spawns at the player's own position.
        GameManager.GetFxCaster().SpawnFX(fxName, true, true, ranLifespan, yetiLeftHand.transform.position, yetiLeftHand.transform.rotation, GameManager.GetPlayer());
        GameManager.GetFxCaster().SpawnFX(fxName, true, true, ranLifespan, yetiRightHand.transform.position, yetiRightHand.transform.rotation, GameManager.GetPlayer());

        ranLifespan = UnityEngine.Random.Range(5.0f, 10.0f);
        GameManager.GetFxCaster().SpawnFX(Utils.FxName.BiteBase, true, true, ranLifespan, GameManager.GetPlayer().transform.position, GameManager.GetPlayer().transform.rotation, GameManager.GetPlayer());
    }

    public void StopFunctioning()
    {
        animation.Stop();
    }
}

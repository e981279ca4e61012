/*
 * Takes 10 health from the target's PlayerHealth when the target is within 3 units and in front.
 * An attack is attempted each time the cooldown timer reaches zero.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {
    public GameObject target;
    private Vector2 startTouchPos;
    public float attackTimer;
    public float coolDown;

    void Start()
    {
        // Overrides inspector values: the first attempt happens immediately and attempts repeat
        // every 2 seconds, hit or miss.
        attackTimer = 0.0f;
        coolDown = 2.0f;

        if (target == null)
        {
        }


    }


    void DoAttack()
    {
        float dist = Vector3.Distance(target.transform.position, transform.position);
        Vector3 dir = (target.transform.position - transform.position).normalized;
        // The dot of the unit direction with forward is positive only when the target is within 90
        // degrees of straight ahead.
        float direction = Vector3.Dot(dir, transform.forward);

        if (dist < 3.0f && direction > 0)
        {

            PlayerHealth PS = (PlayerHealth)target.GetComponent("PlayerHealth");
            PS.AdjustCurrentHealth(-10);
        }
    }

    void AttackTimer()
    {
        if (attackTimer == 0.0f)
        {
            DoAttack();
            attackTimer = coolDown;
        }
    }


    void Update()
    {

        if (attackTimer > 0.0f)
        {
            attackTimer -= Time.deltaTime;
            // Clamped to exactly zero because AttackTimer fires only on equality.
            if (attackTimer < 0.0f)
                attackTimer = 0.0f;
        }

        AttackTimer();
    }

}

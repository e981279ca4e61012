/*
 * Runs a melee attack when F is released off Android, or on a horizontal swipe on Android. Each
 * trigger goes through AttackTimer, which attacks only when the cooldown timer is at zero. A hit
 * needs the target within 3 units and in front, and takes 10 from its EnemyHealth.
 */
using UnityEngine;
public class PlayerAttack : MonoBehaviour
{
	public GameObject target;
	private Vector2 startTouchPos;
	private bool hasSwiped;
	public float attackTimer;
	public float coolDown;
	
	void Start()
	{
		// Start overrides any inspector cooldown with 2 seconds.
		attackTimer = 0.0f;
		coolDown = 2.0f;
	}
	
	void DoAttackRight()
	{
            float fltTargetDist; 
    
             // The dot of the unit direction with forward is positive only for a target in the
             // front half-space; a target straight behind gives -1.
             fltTargetDist = Vector3.Distance(target.transform.position, transform.position); 
     
             Vector3 vctDir = (target.transform.position - transform.position).normalized; 
     
             float fltDot = Vector3.Dot(vctDir, transform.forward);
		Debug.Log(fltDot);
		
             if (fltTargetDist < 3.0f && fltDot > 0)
             {
				EnemyHealth enemy = (EnemyHealth)target.GetComponent("EnemyHealth");
             enemy.AdjustCurrentHealth(-10);
             }
	}
	
	void DoAttackLeft()
	{
          float fltTargetDist; 
    
             fltTargetDist = Vector3.Distance(target.transform.position, transform.position); 
     
             Vector3 vctDir = (target.transform.position - transform.position).normalized; 
     
             float fltDot = Vector3.Dot(vctDir, transform.forward);
		Debug.Log(fltDot);
		
             if (fltTargetDist < 3.0f && fltDot > 0)
             {
				EnemyHealth enemy = (EnemyHealth)target.GetComponent("EnemyHealth");
             enemy.AdjustCurrentHealth(-10);
             }
	}
	
	void AttackTimer(bool bolLeftRight)
	{
		// With the timer at 0 the attack runs and starts the cooldown; during the cooldown nothing
		// happens.
		if(attackTimer == 0.0f)
		{
			DoAttackLeft();
			attackTimer = coolDown;
		}
		else
		{
		}
	}
	
	void Update()
	{
		if(attackTimer > 0.0f)
		{
			attackTimer -= Time.deltaTime;
			// Clamping to exactly 0 is what lets AttackTimer's equality test pass. Time.deltaTime
			// is 0 while paused, so the cooldown does not run down then.
			if(attackTimer < 0.0f)
			{
				attackTimer = 0.0f;
			}
		}
		
		if (Application.platform != RuntimePlatform.Android)
		{
			if (Input.GetKeyUp (KeyCode.F)) {
           
            	AttackTimer(false);
     		}
		}
		else
		{	
			foreach (Touch touch in Input.touches) {

				if (touch.phase == TouchPhase.Began) {

			        startTouchPos = touch.position;
					hasSwiped = false;
			    }
				
				// A swipe fires once per gesture, on the first Moved event past the threshold.
				if (touch.phase == TouchPhase.Moved && !hasSwiped) {
			        
					if (touch.position.y > startTouchPos.y + 100f){//up
			            
			        } 
			        if (touch.position.y < startTouchPos.y - 100f){//down
			        }
			        
			        // Thresholds are 100 screen pixels from the touch start: a touch starting at x
			        // 200 and moving to x 310 counts as a right swipe.
			        if (touch.position.x > startTouchPos.x + 100f){//right
						AttackTimer(false);
						hasSwiped = true;
			        } 
			        if (touch.position.x < startTouchPos.x - 100f){//left
						AttackTimer(true);
						hasSwiped = true;
			        }
			    }
			}
		}
	}
}

using UnityEngine;

public class SlowRotate : MonoBehaviour
{
	// For randomized rotation speed
	public bool useRandomOffset = false;
	public bool useRandom = true;
	public float randomOffset = 0.1F;
	
	// How fast the object should rotate (degrees per second, or per frame when ignoreTimeScale is set)
	public float rotateSpeed = 20.0F;
	public bool rotX = false;
	public bool rotY = true;
	public bool rotZ = false;
	
	public bool ignoreTimeScale = true;

	void Awake(){
	
		// Runs once, overwriting rotateSpeed with the randomised value.
		if(useRandom){
		
			if(useRandomOffset){
		
				rotateSpeed = Random.Range(rotateSpeed - randomOffset, rotateSpeed + randomOffset);
			} else {
				
				// Range spans -rotateSpeed to +rotateSpeed, so direction can flip; 20 gives
				// anything in -20..20.
				rotateSpeed = Random.Range(rotateSpeed * -1, rotateSpeed);
						
			}
			
		}		
		
	}
	
	// Update is called once per frame
	void Update()
	{
	
		// Nothing special here. Just optionally ignores gameTimeScale.
		
		float _deltaTime = Time.deltaTime;
		
		if(ignoreTimeScale){
		
			_deltaTime = 1.0F;
			
		}
		
		// Enabled axes rotate separately in local space, X then Y then Z.
		if(rotX){
		
			transform.Rotate(new Vector3(rotateSpeed, 0.0F, 0.0F) * _deltaTime);
			
		}
		
		if(rotY){
		
			transform.Rotate(new Vector3(0.0F, rotateSpeed, 0.0F) * _deltaTime);
		
		}
		
		
		if(rotZ){
		
			transform.Rotate(new Vector3(0.0F, 0.0F, rotateSpeed) * _deltaTime);
		
		}
	}
}

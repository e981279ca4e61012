/*
 * Holds only empty Start and Update methods.
 */
using UnityEngine;

public class BaseSkillsHandler : MonoBehaviour
{
	private void Start()
    {
        
	}

	private void Update()
    {
	
	}
}

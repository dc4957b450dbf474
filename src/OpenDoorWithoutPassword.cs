/*
 * Sets animation triggers on two animators when anything enters or leaves this object's trigger
 * collider, which opens and closes a door pair.
 */
using UnityEngine;

public class OpenDoorWithoutPassword : MonoBehaviour 
{
	public Animator animator;
	public Animator animator2;
	
	public string onTriggerEnter;
	public string onTriggerExit;
	
	
	// Use this for initialization.
	void Start() 
	{
		// Only animator falls back to this object's component; animator2 has to be assigned.
		if (animator == null) 
		{
			animator = GetComponent<Animator>();
			if (animator == null) 
			{
				Debug.LogError("No animator component on this script!", gameObject);
			}
		}
	}
	
	
	void OnTriggerEnter() 
	{
		
		animator.SetTrigger(onTriggerEnter);
		animator2.SetTrigger(onTriggerEnter);
	}
	
	
	void OnTriggerExit() 
	{
		
		animator.SetTrigger(onTriggerExit);
		animator2.SetTrigger(onTriggerExit);
	}
}

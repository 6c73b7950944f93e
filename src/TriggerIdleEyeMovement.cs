/*
 * Sets the animator's Idle trigger each time the attached state is entered.
 */
using UnityEngine;

public class TriggerIdleEyeMovement : StateMachineBehaviour 
{
	override public void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) 
	{ 
		animator.SetTrigger ("Idle");
	}
}

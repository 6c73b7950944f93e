/*
 * When the attached animator state exits, sets the GrowBeforeExplode trigger to chain the next
 * step; entering the state does nothing.
 */
using UnityEngine;

public class TriggerBallEaterShake : StateMachineBehaviour 
{
	override public void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) 
	{ 
	}
	
	override public void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) 
	{ 
		animator.SetTrigger ( "GrowBeforeExplode" );
	}
}

/*
 * Attaches to an animator state but does nothing on entering or leaving it, since both overrides
 * are empty.
 */
using UnityEngine;

public class TriggerPauseDuringAnimation : StateMachineBehaviour
{
	override public void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
	{
	}
	
	override public void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
	{
	}
}

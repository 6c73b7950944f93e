/*
 * Links an animator state to the BallEaterObstacle on the same object: entering the state calls
 * Explode, and leaving it calls ClearAfterExplosion, so cleanup follows the state's end.
 */
using UnityEngine;

public class TriggerExplodeBallEater : StateMachineBehaviour 
{
	override public void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) 
	{ 
		animator.gameObject.GetComponent<BallEaterObstacle>().Explode();
	}
	
	override public void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) 
	{ 
		animator.gameObject.GetComponent<BallEaterObstacle>().ClearAfterExplosion();
	}
}

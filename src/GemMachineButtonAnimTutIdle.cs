/*
 * Animator state behaviour whose exit callback is overridden but does nothing.
 */
using UnityEngine;

public class GemMachineButtonAnimTutIdle : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}
}

/*
 * Animator state behaviour that adds nothing to the inherited StateMachineBehaviour defaults.
 */
using UnityEngine;

public class GemMachineAnimHoldingGem : StateMachineBehaviour {
}

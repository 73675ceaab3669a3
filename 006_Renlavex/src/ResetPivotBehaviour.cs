/*
 * Toggles Animator root motion as this state is entered or left, each direction switched by its
 * own serialized flag.
 */
using UnityEngine;

public class ResetPivotBehaviour : StateMachineBehaviour
{
	[SerializeField]
	private bool disableOnExit;
	[SerializeField]
	private bool enableOnEnter;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (enableOnEnter) animator.applyRootMotion = true;
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// With both flags set, root motion is on only while this state runs.
		if (disableOnExit) animator.applyRootMotion = false;
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		
	}
}

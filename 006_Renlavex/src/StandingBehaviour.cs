/*
 * On entering a state, writes the serialized standing flag to the Animator's Standing parameter.
 */
using UnityEngine;

public class StandingBehaviour : StateMachineBehaviour
{
	[SerializeField]
	private bool standing;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool(Renlavex.Entities.Character.Animations.Standing.ToString(), standing);
	}
}

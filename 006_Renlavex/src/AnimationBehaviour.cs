/*
 * Reports to a CharacterAnimation when an animator state leaves, if a callback is registered for
 * that state's tag. During updates, once the layer starts a transition out of this state, the
 * callback receives OnFinished. When the state exits, it receives OnNoTransitionOrFullyFinished.
 * The onEvent flag limits OnFinished to one call until the exit clears the flag.
 */
using Renlavex.Controls;
using UnityEngine;
using UnityEngine.Diagnostics;

public class AnimationBehaviour : StateMachineBehaviour
{
    private bool onEvent;
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        CharacterAnimation ca = animator.GetComponentInParent<CharacterAnimation>();
        if(ca.OnAnimationFinished.ContainsKey(stateInfo.tagHash))
        {
            var action = ca.OnAnimationFinished[stateInfo.tagHash];
            if (action != null)
            {
                action.Invoke(CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished);
                onEvent=false;
            }
        }
   
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // During a transition the current state info still describes the source state, so this
        // matches only while this state is being left, not while it is entered.
        if(animator.IsInTransition(layerIndex)&& stateInfo.fullPathHash == animator.GetCurrentAnimatorStateInfo(layerIndex).fullPathHash)
        {
            CharacterAnimation ca = animator.GetComponentInParent<CharacterAnimation>();
            if (ca.OnAnimationFinished.ContainsKey(stateInfo.tagHash))
            {
                var action = ca.OnAnimationFinished[stateInfo.tagHash];
                if (action != null &&!onEvent)
                {
                    onEvent = true;
                    action.Invoke(CharacterAnimation.AnimationExitEvent.OnFinished);
                }
            }
        }
    }
}

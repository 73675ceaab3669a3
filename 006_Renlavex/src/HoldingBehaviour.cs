using Renlavex.Controls;
using Renlavex.Entities;
using UnityEngine;
using UnityEngine.Diagnostics;
using static Renlavex.Entities.Character;

public class HoldingBehaviour : StateMachineBehaviour
{
    //The Animation itself needs to play for 4 seconds before this "cheat" kicks in.
    //If it is called too soon, then the animation will not transition
    private const float filter = 4;
    private float start;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // start is the earliest time the check may run. Zero means the check is off.
        start = Time.time+filter;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        start = 0;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (start > 0&&start<Time.time)
        {
            Character c = animator.GetComponentInParent<Character>();
            // Once the character holds nothing, Put is triggered on every update until the state
            // exits.
            if (!c.IsHoldingItem())
            {
                animator.SetTrigger(Animations.Put.ToString());
            }
        }
    }
}

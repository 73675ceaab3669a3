/*
 * Has a character walk to a piece of furniture and sit on it. Input is disabled and the character
 * walks there. A Using sequence then runs CheckSeat, aligns with the furniture and plays Sit until
 * it has no transition or is fully finished. Input returns as a final, separate step.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Sit : MultiAction
    {
        public override string Name { get { return "Sit"; } }
        public override int ArgumentCount { get { return 2; } }

        public Sit(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            string furniture = Arguments[1];

            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, furniture));

            actions.Add(new Using(new Sequence(
                new CheckSeat(character, furniture),
                new Align(character, furniture),
                new Animate(character, Character.Animations.Sit, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
                ), character));
            actions.Add(new EnableTargetInput(character));
            return actions;
        }
    }
}

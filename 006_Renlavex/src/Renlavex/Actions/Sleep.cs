/*
 * Follows the same steps as Sit but plays the Lying animation to OnFinished. The character loses
 * input, walks to the furniture, passes CheckSeat, aligns with it and lies down inside a Using
 * block, and then input is restored.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Sleep : MultiAction
    {
        public override string Name { get { return "Sleep"; } }
        public override int ArgumentCount { get { return 2; } }

        public Sleep(params string[] arguments)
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

            // Only the character is passed to Using, not the furniture.
            actions.Add(new Using(new Sequence(
                new CheckSeat(character, furniture),
                new Align(character, furniture),
                new Animate(character, Character.Animations.Lying, CharacterAnimation.AnimationExitEvent.OnFinished)
                ), character));
            actions.Add(new EnableTargetInput(character));
            return actions;
        }
    }
}

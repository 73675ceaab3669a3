/*
 * Has one character play the Drink animation with input disabled for its duration, as a single
 * sequence wrapped in Using on that character. No name is looked up here before queueing.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Drink : MultiAction
    {
        public override string Name { get { return "Drink"; } }
        public override int ArgumentCount { get { return 1; } }

        public Drink(string[] arguments)
            : base(arguments)
        {
        }
        protected override List<Action> GetActions()
        {
            string char_1 = Arguments[0];

            List<Action> actions = new List<Action>();
            actions.Add(new Using(new Sequence(
                    new DisableTargetInput(char_1),
                    new Animate(char_1, Character.Animations.Drink, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
                    new EnableTargetInput(char_1)
                ), char_1));

            return actions;
        }
    }
}

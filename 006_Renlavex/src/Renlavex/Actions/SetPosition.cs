/*
 * Places a character directly at a position without walking. In one Using sequence, input is
 * disabled, the obstacle is enabled, Positioning moves the character and input returns.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class SetPosition : MultiAction
    {
        public override string Name { get { return "SetPosition"; } }
        public override int ArgumentCount { get { return 1; } }

        public SetPosition(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            string position = null;

            // The position is optional; with only one argument, Positioning receives null as its
            // target.
            if (Arguments.Length > 1) position = Arguments[1];


            List<Action> actions = new List<Action>();
            actions.Add(new Using(new Sequence(
                new DisableTargetInput(character),
                new EnableObstacle(character),
                new Positioning(character, position),
                new EnableTargetInput(character)
                ), character));
            return actions;
        }
    }
}

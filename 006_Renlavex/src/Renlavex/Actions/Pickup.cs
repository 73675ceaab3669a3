/*
 * Has a character pick up an item without walking or any lookup. Input is disabled, the Pickup
 * animation plays until it has no transition or is fully finished, and the item is positioned on
 * the character with "left" before input comes back.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Pickup", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item)]
    public class Pickup : MultiAction
    {
        public override string Name { get { return "Pickup"; } }
        public override int ArgumentCount { get { return 2; } }

        public Pickup(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            List<Action> actions = new List<Action>();

            // Both the character and the item names go to Using, unlike Draw, where only the
            // character is passed.
            actions.Add(new Using(new Sequence(
                new DisableTargetInput(Arguments[0]),
                new Animate(Arguments[0], Character.Animations.Pickup, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
                new Positioning(Arguments[1], Arguments[0], "left"),
                new EnableTargetInput(Arguments[0])
                ), Arguments[0], Arguments[1]));
            return actions;
        }
    }
}

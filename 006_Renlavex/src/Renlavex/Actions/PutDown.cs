/*
 * Has a character set an item down where it is. With input disabled, the PutDown animation plays
 * until it has no transition or is fully finished, and then the item is repositioned before input
 * is restored.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("PutDown", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item)]
    public class PutDown : MultiAction
    {
        public override string Name { get { return "PutDown"; } }
        public override int ArgumentCount { get { return 2; } }

        public PutDown(params string[] arguments)
            : base(arguments)
        {
        }
        protected override List<Action> GetActions()
        {
            List<Action> actions = new List<Action>();
            // Positioning receives only the item name here, with no holder, unlike Pickup and
            // Give.
            actions.Add(new Using(new Sequence(
                new DisableTargetInput(Arguments[0]),
                new Animate(Arguments[0], Character.Animations.PutDown, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
                new Positioning(Arguments[1]),
                new EnableTargetInput(Arguments[0])
                ), Arguments[0], Arguments[1]));
            return actions;
        }
    }
}

/*
 * Takes an item out of a character's pocket. In one Using block on both names, the Unpocket
 * animation plays to OnFinished and the item is positioned on the character with "left".
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Unpocket", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item)]
    public class Unpocket : MultiAction
    {
        public override string Name { get { return "Unpocket"; } }
        public override int ArgumentCount { get { return 2; } }

        public Unpocket(params string[] args) : base(args) { }

        protected override List<Action> GetActions()
        {
            List<Action> actions = new List<Action>();
            // Input is not disabled here, unlike Pickup and Draw.
            actions.Add(new Using(new Sequence(
                new Animate(Arguments[0], Character.Animations.Unpocket, CharacterAnimation.AnimationExitEvent.OnFinished),
                new Positioning(Arguments[1], Arguments[0], "left")
                ), Arguments[0], Arguments[1]));
            return actions;
        }
    }
}

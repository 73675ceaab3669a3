/*
 * Has a character draw an item. Input is disabled, the Draw animation plays until it has no
 * transition or is fully finished, and the item is positioned onto the character before input is
 * restored.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Draw", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item)]
    public class Draw : MultiAction
    {
        public override string Name { get { return "Draw"; } }
        public override int ArgumentCount { get { return 2; } }

        public Draw(string[] arguments)
            : base(arguments)
        {
        }
        /// <summary>
        /// Neither name is looked up before the actions are queued. Only the character name is
        /// passed to Using; the item name is not.
        /// </summary>
        protected override List<Action> GetActions()
        {
            string char_1 = Arguments[0];
            string item = Arguments[1];

            List<Action> actions = new List<Action>();
            actions.Add(new Using(new Sequence(
                    new DisableTargetInput(char_1),
                    new Animate(char_1, Character.Animations.Draw, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
                    new Positioning(item, char_1),
                    new EnableTargetInput(char_1)
                ), char_1));

            return actions;
        }
    }
}

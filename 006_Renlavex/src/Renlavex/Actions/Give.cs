/*
 * Hands an item from one character to another. Both characters lose input and the giver walks to
 * the taker. Inside a Using block on both, they face and align with each other, and the item is
 * positioned on the giver with "left". The Give and Take animations then play together and the
 * item is repositioned onto the taker. Both gazes reset before input returns, first to the taker
 * and then to the giver.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Give", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item, Signature.ArgType.character)]
    public class Give : MultiAction
    {
        public GameObject item = null;
        public GameObject taker = null;

        public override string Name { get { return "Give"; } }
        public override int ArgumentCount { get { return 3; } }

        public Give(params string[] arguments)
            : base(arguments)
        {
        }
        /// <summary>
        /// Arguments: giver, item and taker.
        /// </summary>
        protected override List<Action> GetActions()
        {
            string char_1 = Arguments[0];
            string _item = Arguments[1];
            string char_2 = Arguments[2];

            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(char_1));
            actions.Add(new DisableTargetInput(char_2));
            // Only the giver walks; the taker stays in place and is turned toward the giver in the
            // next step.
            actions.Add(new WalkTo(char_1, char_2));
            actions.Add(new Using(new Sequence(
                new LookAt(char_2, char_1), new LookAt(char_1, char_2), new Align(char_1, char_2), new Align(char_2, char_1),
                new Positioning(_item, char_1, "left"),
                new Parallel(
                    new Animate(char_1, Character.Animations.Give, CharacterAnimation.AnimationExitEvent.OnFinished),
                    new Animate(char_2, Character.Animations.Take, CharacterAnimation.AnimationExitEvent.OnFinished)
                ),
                new Positioning(_item, char_2, "left"),
                new LookAt(char_2), new LookAt(char_1)
                ), char_2, char_1));
            actions.Add(new EnableTargetInput(char_2));
            actions.Add(new EnableTargetInput(char_1));

            return actions;
        }
    }
}

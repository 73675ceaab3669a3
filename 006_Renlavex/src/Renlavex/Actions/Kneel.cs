/*
 * Makes a character kneel. If Place.Find locates the object and it carries a Character, a Using
 * sequence disables input and plays Kneel to OnFinished. Input is then re-enabled as a separate
 * list entry.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Kneel : MultiAction
    {
        /// <summary>
        /// Holds the Character found by the most recent GetActions call; it is set as a side effect
        /// of the check.
        /// </summary>
        Character character;

        public override string Name { get { return "Kneel"; } }
        public override int ArgumentCount { get { return 1; } }

        public Kneel(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            GameObject target_1 = Place.Find(Arguments[0]);

            if (target_1 && (character = target_1.Character()))
            {
                List<Action> actions = new List<Action>();
                actions.Add(new Using(new Sequence(
                    new DisableTargetInput(Arguments[0]),
                    new Animate(Arguments[0], Character.Animations.Kneel, CharacterAnimation.AnimationExitEvent.OnFinished)
                    ), Arguments[0]));
                actions.Add(new EnableTargetInput(Arguments[0]));
                return actions;
            }
            return null;
        }
    }
}

/*
 * Gets a character back up by playing the Getup animation to OnFinished, wrapped in Using on that
 * character. Unlike Die, it does not touch the obstacle.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Revive : MultiAction
    {
        public override string Name { get { return "Revive"; } }
        public override int ArgumentCount { get { return 1; } }

        public Revive(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            GameObject target_1 = GameObject.Find(Arguments[0]);
            Character c1 = null;

            // The name must resolve to a GameObject carrying a Character; if it does not, Fail()
            // is called.
            if (!target_1 || !(c1 = target_1.Character())) Fail();

            List<Action> actions = new List<Action>();
            actions.Add(new Using(
                new Animate(Arguments[0], Character.Animations.Getup, CharacterAnimation.AnimationExitEvent.OnFinished),
                Arguments[0]));
            return actions;
        }
    }
}

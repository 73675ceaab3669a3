/*
 * Plays a character's death as one sequence wrapped in Using. It first enables the character's
 * obstacle and then plays the Die animation, which exits on OnNoTransitionOrFullyFinished.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Die : MultiAction
    {
        public override string Name { get { return "Die"; } }
        public override int ArgumentCount { get { return 1; } }

        public Die(params string[] arguments)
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
            actions.Add(new Using(new Sequence(
                new EnableObstacle(Arguments[0]),
                new Animate(Arguments[0], Character.Animations.Die, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
                ), Arguments));
            return actions;
        }
    }
}

/*
 * Builds a dance between two named characters as a list of sub-actions for the MultiAction base.
 * Both names are looked up with GameObject.Find before anything is queued. A missing object, or
 * one without a Character, makes the action call Fail() and return null. Otherwise both characters
 * lose input, walk toward each other and face each other. Each then plays a dance clip chosen by
 * whether it has a "Female" transform, after which their gaze is reset and input is restored.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class DanceTogether : MultiAction
    {
        public override string Name { get { return "DanceTogether"; } }
        public override int ArgumentCount { get { return 2; } }

        public DanceTogether(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            GameObject target_1 = GameObject.Find(Arguments[0]);
            GameObject target_2 = GameObject.Find(Arguments[1]);
            Character c1 = null;
            Character c2 = null;
            // The assignment inside the condition keeps the Character for the dance-clip check
            // below. A missing GameObject short-circuits before Character() is called.
            if (!target_1 || !(c1 = target_1.Character())) 
            {
                Fail();
                return null;
            }

            if (!target_2 || !(c2 = target_2.Character()))
            {
                Fail();
                return null;
            }

            List<Action> actions = new List<Action>();
            actions.Add(new Parallel(
                    new DisableTargetInput(Arguments[0]),
                    new DisableTargetInput(Arguments[1])
                    ));

            actions.Add(new Parallel(
                    new WalkTo(Arguments[0], Arguments[1]),
                    new WalkTo(Arguments[1], Arguments[0])
                    ));
            // The clip is chosen once, when this list is built. A descendant transform named
            // "Female" selects FDance; otherwise MDance is used. After the dance, single-argument
            // LookAt runs for each character and input is re-enabled last, all inside one Using
            // block naming both characters.
            actions.Add(new Using(new Sequence(
                new Parallel(
                    new LookAt(Arguments[0], Arguments[1]),
                    new LookAt(Arguments[1], Arguments[0])
                    ),
                new Parallel(
                    new Conditional((bool)c1.transform.Find("Female", deepSearch: true),
                            new Animate(Arguments[0], Character.Animations.FDance, CharacterAnimation.AnimationExitEvent.OnFinished)
                            ,
                            new Animate(Arguments[0], Character.Animations.MDance, CharacterAnimation.AnimationExitEvent.OnFinished)
                            ),
                    new Conditional((bool)c2.transform.Find("Female", deepSearch: true),
                            new Animate(Arguments[1], Character.Animations.FDance, CharacterAnimation.AnimationExitEvent.OnFinished)
                            ,
                            new Animate(Arguments[1], Character.Animations.MDance, CharacterAnimation.AnimationExitEvent.OnFinished)
                            )
                    ),
                new LookAt(Arguments[0]),
                new LookAt(Arguments[1]),
                new EnableTargetInput(Arguments[0]),
                new EnableTargetInput(Arguments[1])
                ), Arguments[0], Arguments[1]));

            return actions;
        }
    }
}

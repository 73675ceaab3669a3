/*
 * Plays a dance on a character found by its object name, and fails when no object or no Character
 * component is found. Inside a Using block that names only the character, its input is switched
 * off, the female or male dance plays to the end, and input comes back on.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Dance : MultiAction
    {
        public override string Name
        {
            get { return "Dance"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }
        public Dance(params string[] arguments) : base(arguments)
        {
        }
        protected override List<Action> GetActions()
        {
            var characterObj = GameObject.Find(Arguments[0]);
            Character character = null;
            if (!characterObj || !(character = characterObj.Character()))
            {
                Fail();
                return null;
            }
            var actions = new List<Action>();
            // The dance is chosen by whether the character's transform has a child named "Female",
            // as the Find extension looks it up here, not by any profile field.
            actions.Add(
                new Using(
                    new Sequence(
                        new DisableTargetInput(Arguments[0]),
                        new Conditional(
                            character.transform.Find("Female", true),
                            new Animate(Arguments[0], Character.Animations.FDance, CharacterAnimation.AnimationExitEvent.OnFinished),
                            new Animate(Arguments[0], Character.Animations.MDance, CharacterAnimation.AnimationExitEvent.OnFinished)
                        ),
                        new EnableTargetInput(Arguments[0])
                    )
                , Arguments[0])
            );
            return actions;
        }
    }
}

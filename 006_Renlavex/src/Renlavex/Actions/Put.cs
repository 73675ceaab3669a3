/*
 * Has a character carry an item to a target and place it there. The target named by the third
 * argument is found with Place.Find. If it is an entity, its DefaultPosition name replaces the
 * target name, so the walk, alignment and item placement all aim at that point. With input
 * disabled, the character walks there, aligns with and looks at it, and plays Give; the item is
 * then positioned at the target with "left" and the gaze resets before input returns.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Put", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item, Signature.ArgType.character)]
    public class Put : MultiAction
    {
        public override string Name { get { return "Put"; } }
        public override int ArgumentCount { get { return 2; } }

        public Put(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            List<Action> actions = new List<Action>();
            string char_1 = Arguments[0];
            string item = Arguments[1];
            string container = null;
            if (Arguments.Length > 2)
            {
                container = Arguments[2];
            }

            GameObject target = Renlavex.Entities.Place.Find(container);
            // If no target object is found, the method returns null without calling Fail.
            if ((bool)target is false) return null;

            if ((bool)Renlavex.Extensions.GameObjectExtension.Entity(target))
                container = Renlavex.Extensions.GameObjectExtension.Entity(target).DefaultPosition?.name;

            List<Action> acts = new List<Action>();
            acts.Add(new DisableTargetInput(char_1));
            acts.Add(new WalkTo(char_1, container));
            acts.Add(new Using(new Sequence(
                new Conditional(!(container is null), new Sequence(new Align(char_1, container), new LookAt(char_1, container))),
                new Animate(char_1, Character.Animations.Give, CharacterAnimation.AnimationExitEvent.OnFinished),
                new Positioning(item, container, "left"),
                new LookAt(char_1)
                
                ), char_1, item, container));

            acts.Add(new EnableTargetInput(char_1));
            return acts;
        }
    }
}

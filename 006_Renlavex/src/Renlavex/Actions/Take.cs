/*
 * Has a character take an item, either from where the item lies or from a named container. With a
 * third argument, the container is found with Place.Find. If it is an entity, its DefaultPosition
 * name becomes the point to look at and align with, and isSurface records whether it has a Surface
 * component. The character walks to the item or the container and faces and aligns with the chosen
 * point. It then plays Take, the item is positioned on the character with "left", and the gaze
 * resets before input returns.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;
namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Take", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item, Signature.ArgType.character)]
    public class Take : MultiAction
    {
        public override string Name { get { return "Take"; } }
        public override int ArgumentCount { get { return 2; } }

        public Take(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            List<Action> actions = new List<Action>();
            string character = Arguments[0];
            string item = Arguments[1];
            string container = null;
            bool isSurface = false;
            Character container_char = null;

            if (Arguments.Length > 2)
            {
                container = Arguments[2];

                GameObject target = Renlavex.Entities.Place.Find(container);
                if ((bool)Renlavex.Extensions.GameObjectExtension.Entity(target))
                {
                    isSurface = target.GetComponent<Renlavex.Entities.Surface>();
                    container = Renlavex.Extensions.GameObjectExtension.Entity(target).DefaultPosition?.name;
                }
            }

            List<Action> acts = new List<Action>();
            acts.Add(new DisableTargetInput(character));
            // container is null when there is no third argument or when the entity has no
            // DefaultPosition. For example, "Take A Cup" walks to Cup, while "Take A Cup Table"
            // walks to Table.
            acts.Add(new WalkTo(character, container is null ? Arguments[1] : Arguments[2]));
            acts.Add(new Using(new Sequence(
                new Conditional(!(container is null),
                    new Sequence(new LookAt(character, container),
                        new Conditional(!(container_char is null), new AlignTogether(character, container), new Align(character, container))),
                    new Sequence(new LookAt(character, item),
                        new Align(character, item))),
                new Animate(character, Character.Animations.Take, CharacterAnimation.AnimationExitEvent.OnFinished),
                new Positioning(item, character, "left"),
                new LookAt(character)
                ), character, item, container));
            acts.Add(new EnableTargetInput(character));
            return acts;
        }
    }
}

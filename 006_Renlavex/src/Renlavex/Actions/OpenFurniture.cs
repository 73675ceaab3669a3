/*
 * Walks a character to a piece of furniture and opens it. The furniture must be found by
 * Place.Find and carry a Furniture component; otherwise the action fails with no sub-actions.
 * After the walk, the character's obstacle is enabled, and the character aligns with the furniture
 * only if it HasAnimation. The furniture then opens, either alone or together with the character's
 * agentOpenAnimation when RequiresAgentToOpen is set.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class OpenFurniture : MultiAction
    {
        public override string Name { get { return "OpenFurniture"; } }
        public override int ArgumentCount { get { return 2; } }

        public OpenFurniture(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            string char_1 = Arguments[0];
            string furniture = Arguments[1];

            GameObject target = Renlavex.Entities.Place.Find(furniture);
            if ((bool)target is false)
            {
                Fail();
                return null;
            }
            Furniture _furniture = target.GetComponent<Furniture>();
            if ((bool)_furniture is false)
            {
                Fail();
                return null;
            }

            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(char_1));
            actions.Add(new WalkTo(char_1, furniture));
            // HasAnimation and RequiresAgentToOpen are read as plain bools when the list is built.
            // Later changes to the Furniture do not alter which branch runs.
            actions.Add(new Using(new Sequence(
                    new EnableObstacle(char_1),
                    new Conditional(_furniture.HasAnimation, new Align(char_1, furniture)),
                    new Conditional(_furniture.RequiresAgentToOpen,
                        new Parallel(
                            new Animate(char_1, _furniture.agentOpenAnimation, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
                            new Open(furniture)),
                        new Open(furniture))), char_1, furniture));
            actions.Add(new EnableTargetInput(char_1));

            return actions;
        }
    }
}

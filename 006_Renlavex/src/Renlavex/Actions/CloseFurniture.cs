/*
 * Closes a named piece of furniture; the furniture must be found by Place.Find and carry a
 * Furniture component, or the action fails at once. The character walks to it, then, inside a
 * Using block, turns on its own navigation obstacle. It aligns with the furniture when the
 * furniture has an animation, plays the furniture's agent close animation when one is required,
 * and finally closes it.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class CloseFurniture : MultiAction
    {
        public override string Name { get { return "CloseFurniture"; } }
        public override int ArgumentCount { get { return 2; } }
        public CloseFurniture(params string[] arguments) : base(arguments) { }
        protected override List<Action> GetActions()
        {
            string characterName = Arguments[0];
            string furnitureName = Arguments[1];

            var furnitureGameObj = Place.Find(furnitureName);
            if (!furnitureGameObj)
            {
                // Returning null after Fail also makes MultiAction.OnUpdate find no actions and
                // report failure.
                Fail();
                return null;
            }
            var furniture = furnitureGameObj.GetComponent<Furniture>();
            if (!furniture)
            {
                Fail();
                return null;
            }


            var actions = new List<Action>();
            actions.Add(new WalkTo(characterName, furnitureName));
            // HasAnimation, RequiresAgentToClose and agentCloseAnimation are read here, when
            // GetActions runs from OnStart, not later when each Conditional runs.
            actions.Add(
                new Using(
                    new Sequence(
                        new EnableObstacle(characterName),
                        new Conditional(
                            furniture.HasAnimation,
                            new Align(characterName, furnitureName),
                            null
                        ),
                        new Conditional(
                            furniture.RequiresAgentToClose,
                            new Animate(
                                characterName,
                                furniture.agentCloseAnimation,
                                CharacterAnimation.AnimationExitEvent.OnFinished
                            ),
                            null
                        ),
                        new Close(
                            furnitureName
                        )
                    ),
                    characterName,
                    furnitureName
                )
            );
            return actions;
        }
    }
}

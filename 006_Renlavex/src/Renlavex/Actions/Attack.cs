/*
 * Builds the melee exchange as an ordered list that MultiAction runs one step at a time: both
 * characters' input is switched off, the attacker walks to the target, and a single Using block
 * aligns them and plays the attack followed by either the target's hit reaction or its dodge. Both
 * inputs are then switched back on. MultiAction only advances after a step succeeds, so the
 * re-enable steps run only once the Using block has succeeded.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using Renlavex.Actions.Basic;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Attack", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.character)]
    public class Attack : MultiAction
    {
        public override string Name { get { return "Attack"; } }
        public override int ArgumentCount { get { return 2; } }
        public Attack(params string[] arguments) : base(arguments) { }
        protected override List<Action> GetActions()
        {
            string characterName = Arguments[0];
            string targetName = Arguments[1];
            // parry stays true unless a third argument, beyond the two counted ones, is exactly
            // "false" with that case; for example ("A", "B", "false") clears it and ("A", "B",
            // "False") does not.
            bool parry = true;
            if (Arguments.Length > 2 && Arguments[2].Equals("false")) parry = false;

            var actions = new List<Action>();
            actions.Add(new DisableTargetInput(characterName));
            actions.Add(new DisableTargetInput(targetName));
            actions.Add(
                new WalkTo(
                    characterName,
                    targetName
                )
            );
            // parry is handed to Conditional ahead of two branches: first the blood particle and
            // Hit animation grouped in Parallel, then the target's Dodge animation.
            actions.Add(
                new Using(
                    new Sequence(
                        new AlignTogether(
                            characterName,
                            targetName
                        ),
                        new Animate(
                            characterName,
                            Character.Animations.Attack,
                            CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished
                        ),
                        new Conditional(
                            parry,
                            new Parallel(
                                new Particle("Blood", targetName),
                                new Animate(
                                    targetName,
                                    Character.Animations.Hit,
                                    CharacterAnimation.AnimationExitEvent.OnFinished
                                )
                            ),
                            new Animate(
                                targetName,
                                Character.Animations.Dodge,
                                CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished
                            )
                        )
                    ),
                    characterName,
                    targetName
                )
            );
            actions.Add(new EnableTargetInput(characterName));
            actions.Add(new EnableTargetInput(targetName));
            return actions;
        }
    }
}

/*
 * Builds a spell cast as one Using block around a Sequence, so the returned list always has a
 * single entry. With a second argument the caster faces the target and fires a projectile at it;
 * with only the caster's name the self-cast animation plays instead. The caster's input is
 * switched off at the start of the sequence and back on as its last step. A target's input is
 * switched off before its movement is stopped, and on again after the projectile.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Actions.Basic;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Cast", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.character)]
    public class Cast : MultiAction
    {
        public override string Name { get { return "Cast"; } }
        public override int ArgumentCount { get { return 1; } }
        public Cast(params string[] arguments) : base(arguments) { }
        protected override List<Action> GetActions()
        {
            // Any second argument makes this a targeted cast; without one, targetName stays null
            // and is still passed to Using as its second name.
            bool toTarget = Arguments.Length > 1;
            string targetName = toTarget ? Arguments[1] : null;
            var actions = new List<Action>();
            actions.Add(
                new Using(
                    new Sequence(
                        new DisableTargetInput(Arguments[0]),
                        new Conditional(
                            toTarget,
                            new Sequence(
                                new DisableTargetInput(targetName),
                                new StopMovement(targetName),
                                new AlignRotation(Arguments[0], targetName),
                                new Animate(
                                    Arguments[0],
                                    Character.Animations.Cast,
                                    CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished
                                )
                            ),
                            new Animate(
                                Arguments[0],
                                Character.Animations.CastSelf,
                                CharacterAnimation.AnimationExitEvent.OnFinished
                            )
                        ),
                        new Conditional(
                            toTarget,
                            new Sequence(
                                new Basic.Projectile(
                                    Arguments[0],
                                    targetName
                                ),
                                new EnableTargetInput(targetName)
                            ),
                            null
                        ),
                        new EnableTargetInput(Arguments[0])
                    ),
                    Arguments[0],
                    targetName
                )
            );
            // The ordering of the cast lives in the Sequence, not in this list.
            return actions;
        }
    }
}

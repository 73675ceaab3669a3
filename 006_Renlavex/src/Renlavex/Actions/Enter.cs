/*
 * Moves a character into a place through a portal. The portal is found with Place.Find and must
 * carry a Portal component whose In and Out transforms are both set; otherwise the action fails
 * with no sub-actions. The character is first placed at the Out point with input disabled, and
 * then the portal opens and the character walks through to the In point. Finally the portal closes
 * while the obstacle is disabled and input returns, and the obstacle is enabled again.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [Signature("Enter", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.portal)]
    public class Enter : MultiAction
    {
        public override string Name { get { return "Enter"; } }
        public override int ArgumentCount { get { return 2; } }

        public Enter(params string[] arguments)
            : base(arguments)
        {
        }

        /// <summary>
        /// Arguments: character and portal, then optionally "true" to fade in while walking through.
        /// </summary>
        protected override List<Action> GetActions()
        {
            string char_1 = Arguments[0];
            string portal = Arguments[1];

            GameObject target = Place.Find(portal);
            if ((bool)target is false)
            {
                Fail();
                return null;
            }

            Portal _portal;
            // The second GetComponent result is kept in _portal so the In and Out checks can read
            // it. The || chain stops at the first missing piece.
            if ((bool)target.GetComponent<Portal>() is false ||
                (bool)(_portal = target.GetComponent<Portal>()).In is false ||
                (bool)_portal.Out is false)
            {
                Fail();
                return null;
            }

            Transform _in = _portal.In;
            Transform _out = _portal.Out;

            List<Action> actions = new List<Action>();

            actions.Add(new Using(new Sequence(
                    new Parallel(new DisableTargetInput(char_1),
                        new Positioning(char_1, _out.name)),
                    new Open(portal),
                    new Conditional(Arguments.Length > 2 && Arguments[2] == "true", new Parallel(new FadeIn(), new WalkThrough(char_1, _in.name)), new WalkThrough(char_1, _in.name)),
                    new Parallel(new Close(portal), new DisableObstacle(char_1), new EnableTargetInput(char_1)),
                    new EnableObstacle(char_1)
                ), char_1, portal));

            return actions;
        }
    }
}

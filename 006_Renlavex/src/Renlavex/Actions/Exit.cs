/*
 * Walks a character out through a portal. It first checks that the named object has a Portal with
 * an Out transform. It then disables input, walks to the portal and opens it through
 * OpenFurniture. Finally it walks through to the Out point, closes the portal and restores input.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    [Signature("Exit", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.portal)]
    public class Exit : MultiAction
    {
        public override string Name { get { return "Exit"; } }
        public override int ArgumentCount { get { return 2; } }

        public Exit(params string[] arguments)
            : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            string char_1 = Arguments[0];
            GameObject target = Renlavex.Entities.Place.Find(Arguments[1]);
            Portal _portal;

            if ((bool)target is false ||
                (bool)(_portal = target.GetComponent<Portal>()) is false ||
                (bool)_portal.Out is false)
            {
                Fail();
                return null;
            }

            // Later sub-actions get the portal's own GameObject name rather than the argument
            // text.
            string portal = _portal.name;
            Transform _out = _portal.Out;

            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(char_1));
            actions.Add(new WalkTo(char_1, portal));
            // When the third argument is "true", the walk-through is wrapped with a FadeOut in
            // SucceedOn; otherwise the character simply walks through.
            actions.Add(new Using(new Sequence(new OpenFurniture(char_1, portal),
                    new Conditional(Arguments.Length < 2 || Arguments.Length > 2 && Arguments[2] == "true",
                        new SucceedOn(new FadeOut(), new WalkThrough(char_1, _out.name)), new WalkThrough(char_1, _out.name)),
                    new Close(portal)), char_1, portal));
            actions.Add(new EnableTargetInput(char_1));

            return actions;
        }
    }
}

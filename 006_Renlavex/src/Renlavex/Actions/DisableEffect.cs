/*
 * Removes effect objects from under an entity's Overhead and Aura anchors, either the first one
 * matching a given name or all of them, and succeeds when the named effect was found or no name
 * was given.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Actions
{
    public class DisableEffect : CreateEffect
    {
        public override string Name => "DisableEffect";
        public override int ArgumentCount => 1;

        private List<GameObject> effects = new List<GameObject>();
        private List<Entity> parents = new List<Entity>();

        public DisableEffect(params string[] args) : base(args)
        {
        }

        protected override void OnStart()
        {
            var obj = Entities.Place.Find(Arguments[0]);
            var effect = Arguments.Length > 1 ? Arguments[1] : null;
            entity = obj ? obj.Entity() : null;
            if (!entity) Fail();
            // A named effect stops at its first match; with no name both places are cleared.
            else if ((Remove(entity, effect, "Overhead") && effect != null) || Remove(entity, effect, "Aura"))
                Succeed();
            else Fail();
        }

        /// <summary>
        /// Names are compared exactly, matching the enum name CreateEffect assigns to the object;
        /// each destroyed object is also recorded in effects. Returns true after the first named
        /// match, and true whenever no name is given.
        /// </summary>
        private bool Remove(Entity entity, string effect, string tag)
        {
            var overheads = entity.GetEffectPosition(tag).Children().ToList();
            for (int i = 0; i < overheads.Count; i++)
                if (effect == null || overheads[i].name.Equals(effect))
                {
                    effects.Add(overheads[i].gameObject);
                    Object.Destroy(overheads[i].gameObject);
                    if (effect != null) return true;
                }
            return effect == null;
        }

        /// <summary>
        /// Left empty so that stopping does not run the base destroy of effectObject.
        /// </summary>
        protected override void OnStop() { }
    }
}

/*
 * Points a character's IK gaze at a target found in the character's current place, or at nothing
 * when no target is given, then succeeds at once; failing or stopping clears the gaze.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class LookAt : Action
    {
        public override string Name => "LookAt";
        public override int ArgumentCount => 1;

        private Character ch;
        
        public LookAt(params string[] args) : base(args) { }

        protected override void OnStart()
        {
            var obj = Place.Find(Arguments[0]);
            if (obj)
            {
                GameObject target = null;
                if (Arguments.Length > 1) target = Place.Find(Arguments[1], obj.CurrentPlace());
                ch = obj.Character();
                ch.IK.LookAt(Target(target));
                Succeed();
            }
            else Fail();
        }

        /// <summary>
        /// Entities are looked at through their LookPosition, other objects through their own
        /// transform, and a missing target gives null.
        /// </summary>
        private Transform Target(GameObject target)
        {
            Entity entity = null;
            if (target && (entity = target.Entity()))
                return entity.LookPosition;
            else return target?.transform;
        }

        protected override void OnFail()
        {
            if (ch) ch.IK.LookAt(null);
        }

        protected override void OnStop()
        {
            if (ch) ch.IK.LookAt(null);
        }
    }
}

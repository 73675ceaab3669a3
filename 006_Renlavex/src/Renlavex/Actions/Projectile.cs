/*
 * Moves an empty GameObject from the caster's position toward the target at a fixed speed each
 * frame, rereading the target's position so it follows a moving target, and destroys that object
 * on success, failure or stop.
 */
using UnityEngine;

namespace Renlavex.Actions.Basic
{
    /// <summary>
    /// Arguments: caster name and target name. A projectile flies straight from the caster to the
    /// target, which it follows, and the action succeeds when it arrives.
    /// </summary>
    public class Projectile : Action
    {
        /// <summary>
        /// Units per second: a target 10 units away is reached in about 2 seconds.
        /// </summary>
        private const float SPEED = 5f;
        private GameObject projectile;
        private Transform target;

        public override string Name => "Projectile";
        public override int ArgumentCount => 2;

        public Projectile(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            GameObject caster = GameObject.Find(Arguments[0]);
            target = GameObject.Find(Arguments[1])?.transform;
            if (!caster || !target)
            {
                Fail();
                return;
            }
            projectile = new GameObject(Name);
            projectile.transform.position = caster.transform.position;
        }

        protected override void OnUpdate()
        {
            // Unity's null check also catches a target destroyed mid-flight.
            if (!target)
            {
                Fail();
                return;
            }
            projectile.transform.position = Vector3.MoveTowards(projectile.transform.position, target.position, SPEED * Time.deltaTime);
            // MoveTowards never overshoots, so the position lands exactly on the target's and this
            // equality can hold.
            if (projectile.transform.position == target.position) Succeed();
        }

        protected override void OnSucceed() => Object.Destroy(projectile);

        protected override void OnFail() => Object.Destroy(projectile);

        protected override void OnStop() => Object.Destroy(projectile);
    }
}

/*
 * Makes a character and a target character face each other about the midpoint between them, moving
 * and turning both at once. The base OnStart finds the objects, checks standing and starts the
 * deadline. This OnStart then replaces the character's goal and sets a goal for the target.
 * Success requires both to reach their pose.
 */
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class AlignTogether : Align
    {
        protected Vector3 targetPosition;
        protected float targetRotationY;



        public override string Name { get { return "AlignTogether"; } }
        public override int ArgumentCount { get { return 2; } }
        public AlignTogether(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            // The base may already have ended the step; the Status checks below act only while it
            // is still running.
            base.OnStart();

            if (Status == Status.Running && !this.target.Character())
            {
                Fail();
            }

            if(Status == Status.Running)
            {
                // Midpoint with its height zeroed; a character at (0,0,0) and a target at (4,0,0)
                // give (2,0,0).
                var targetPosition = Vector3.Lerp(this.target.position, this.character.position, 0.5f);
                targetPosition.y = 0;
                // Each faces the other; in that example the character gets yaw 90 and the target
                // -90.
                this.targetRotationY = Vector3.SignedAngle(Vector3.forward, character.position - target.position, Vector3.up);
                this.characterRotationY = Vector3.SignedAngle(Vector3.forward, target.position - character.position, Vector3.up);

                var distance = (this.target.position - cl.position).magnitude;
                // Half the distance from the target to the base goal. With a distance of 2, each
                // ends 1 unit from the midpoint along its current direction from it: the character
                // at (1,0,0) and the target at (3,0,0).
                var distanceFromTargetPosition = distance / 2f;

                this.targetPosition = (this.target.position - targetPosition).normalized * distanceFromTargetPosition + targetPosition;
                this.characterPosition = (this.character.position - targetPosition).normalized * distanceFromTargetPosition + targetPosition;
            }
        }

        /// <summary>
        /// Proceeds when at least one of the two is standing; it is false only when both are not.
        /// A target that is not a character is left to the character check in OnStart.
        /// </summary>
        protected override bool StandingCheck(Transform character, Transform target)
        {
            if (!character.Character().Standing && target.Character() && !target.Character().Standing)
                return false;

            return true;
        }

        protected override void TrySucceed()
        {
            base.TrySucceed();
        }

        protected override bool IsAligned() => base.IsAligned() &&
            AreAnglesEqual(target.eulerAngles.y, this.targetRotationY) &&
            IsCloseEnough(target.position, this.targetPosition);

        protected override void UpdateRotation()
        {
            base.UpdateRotation();

            // The target turns only when it is a standing character, at the same ROTATION_SPEED.
            if (this.target.Character() && this.target.Character().Standing)
            {
                var step = ROTATION_SPEED * Time.deltaTime;
                var eulerAngles = this.target.eulerAngles;
                eulerAngles.y = Mathf.MoveTowardsAngle(this.target.eulerAngles.y, this.targetRotationY, step);
                this.target.eulerAngles = eulerAngles;
            }
        }

        protected override void UpdatePosition()
        {
            base.UpdatePosition();

            if (this.target.Character() && this.target.Character().Standing)
            {
                // The target moves at the character's speed.
                var step = speed * Time.deltaTime;
                this.targetPosition.y = this.target.position.y;

                this.target.position = Vector3.MoveTowards(this.target.position, this.targetPosition, step);
            }
        }
    }
}

/*
 * Turns and slides a character onto a goal pose taken from a target object, as a timed action
 * step. OnStart finds both objects by name and picks the goal transform through position. It
 * copies that transform's position and yaw into fields and starts the Deadline coroutine on the
 * character. OnUpdate then turns the character every frame, but moves it only during the first
 * CANCEL_POSITION_AFTER_SECONDS. The step succeeds once IsAligned holds, or when the deadline
 * passes while it is still running; the derived align steps override the protected hooks.
 */
using UnityEngine;
using System.Collections;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class Align : Subaction
    {

        /// <summary>
        /// Degrees per second, so a 90° turn takes half a second.
        /// </summary>
        public const float ROTATION_SPEED = 180f;
        public const float MOVE_SPEED = 0.3f;
        /// <summary>
        /// Tolerance in degrees for AreAnglesEqual; MoveTowardsAngle lands exactly on the goal, so
        /// a finished turn meets it.
        /// </summary>
        public const float ROTATION_CLOSE_ENOUGH = 0.001f;
        /// <summary>
        /// Horizontal distance in units below which IsCloseEnough treats two positions as the same.
        /// </summary>
        public const float POSITION_CLOSE_ENOUGH = 0.1f;
        public const float CANCEL_AFTER_SECONDS = 2f;
        /// <summary>
        /// With a control speed of 3, speed is 0.9 and at most 0.45 units are covered in this
        /// window; a goal farther away is left to the 2 s deadline.
        /// </summary>
        public const float CANCEL_POSITION_AFTER_SECONDS = 0.5f;

        private const float speedModifier = 0.3f;

        protected Transform character;
        protected Transform target;
        /// <summary>
        /// Goal transform chosen by position in OnStart; characterPosition and characterRotationY
        /// are copied from it.
        /// </summary>
        protected Transform cl;

        protected Vector3 characterPosition;
        protected float characterRotationY;
        /// <summary>
        /// Overwritten in OnStart by the character's control speed times speedModifier.
        /// </summary>
        protected float speed = 0.3f;

        private float startTime = 0;
		public override string Name { get { return "Align"; } }
		public override int ArgumentCount { get { return 2; } }

		public Align(params string[] arguments) : base(arguments)
		{
        }

        /// <summary>
        /// Fails when an argument names no object or the first is not a character; succeeds at once,
        /// doing nothing, when the stand check fails.
        /// </summary>
        protected override void OnStart()
        {
			this.character = GameObject.Find(Arguments[0])?.transform;
			this.target = GameObject.Find(Arguments[1])?.transform;

            // Unity's implicit bool on Transform and components also treats destroyed objects as
            // missing.
            if(!this.character || !this.target || !this.character.Character())
            {
                this.Fail();
                return;
            }

            if(!StandingCheck(this.character, this.target))
            {
                this.Succeed();
                return;
            }

			Renlavex.Entities.Item item;
            // Only item targets are checked here: an item without a Surface fails, and other
            // targets pass.
            if (this.target.gameObject.Item()) {
                item = this.target.gameObject.Item();
                if (item.Surface == null) {
                    this.Fail();
                    return;
                }
            }

			// Marks the start of the window in which OnUpdate still moves the character.
			this.startTime = Time.time;

			cl = position(this.character);
			this.characterPosition = cl.position;
            this.characterRotationY = cl.eulerAngles.y;

			speed = character.Character().controls.GetSpeed() * speedModifier;
			Debug.Log("DO WALKING");
			// The coroutine is hosted by the character component and fires after
			// CANCEL_AFTER_SECONDS even if alignment has stalled.
			this.character.Character().StartCoroutine(Deadline());
        }

        protected virtual bool StandingCheck(Transform character, Transform target)
        {
            if (character.Character().Standing)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// An interactable target with arrows gives the arrow chosen for the given transform. One
        /// without arrows but with an entity gives that entity's default position. Any other target
        /// is used as is.
        /// </summary>
        private Transform position(Transform relative)
        {
			if (target.Interactable())
			{
                var arrows = target.Interactable().Arrows;
                if (arrows.Length != 0)
                    return target.Interactable().Arrow(relative);
                if (target.Entity())
                {
                    return target.Entity().DefaultPosition;
                }
			}

            return target.transform;
        }

        private IEnumerator Deadline()
        {
			 yield return new WaitForSeconds(CANCEL_AFTER_SECONDS);
            // Skips steps that already ended, so only a still-running alignment is forced to
            // succeed.
            if (this.Status == Status.Running)
                TrySucceed();
        }

        protected override void OnUpdate()
        {
            UpdateRotation();

            if (Time.time < this.startTime + CANCEL_POSITION_AFTER_SECONDS)
                UpdatePosition();

            if (IsAligned())
                TrySucceed();
        }

        protected virtual void TrySucceed()
        {
            this.Succeed();
        }

        protected virtual bool IsAligned()
        {
            return AreAnglesEqual(character.eulerAngles.y, characterRotationY) && IsCloseEnough(character.position, characterPosition);
        }

        /// <summary>
        /// Turns only a standing character, by at most ROTATION_SPEED × deltaTime degrees per
        /// frame, taking the shorter way round.
        /// </summary>
        protected virtual void UpdateRotation()
        {
            if (this.character.Character() && this.character.Character().Standing)
            {
                var step = ROTATION_SPEED * Time.deltaTime;
                var eulerAngles = this.character.eulerAngles;
                eulerAngles.y = Mathf.MoveTowardsAngle(this.character.eulerAngles.y, characterRotationY, step);
                this.character.eulerAngles = eulerAngles;
            }
        }

        protected virtual void UpdatePosition()
        {
			if (this.character.Character() && this.character.Character().Standing)
			{
				var step = speed * Time.deltaTime;
                // Keeps the goal at the character's current height so the move stays horizontal.
                this.characterPosition.y = this.character.position.y; 

				this.character.position = Vector3.MoveTowards(this.character.position, this.characterPosition, step);
			}
        }

        /// <summary>
        /// Comparing through quaternions makes yaws such as 0 and 360 count as equal.
        /// </summary>
        protected bool AreAnglesEqual(float y1, float y2)
        {
            var quartenion1 =  Quaternion.Euler(0, y1 , 0 );
			var quartenion2 = Quaternion.Euler(0, y2, 0);

            var angle = Quaternion.Angle(quartenion1, quartenion2);
            return Mathf.Abs(angle) < ROTATION_CLOSE_ENOUGH;
        }

        protected bool IsCloseEnough(Vector3 v1, Vector3 v2)
        {
            // Height is ignored; only the horizontal distance counts.
            v1.y = 0f;
            v2.y = 0f;
            if(v1 == v2)
                return true;

            return Vector3.Magnitude(v2 - v1) < POSITION_CLOSE_ENOUGH;
        }

        protected override void OnSucceed()
        {
            Debug.Log("STOP WALKING");
            base.OnSucceed();
        }

		protected override void OnStop()
		{
			character.Character().animation.StopPlayingAnimation();
		}
	}
}

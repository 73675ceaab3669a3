/*
 * Walks a character to explicit x, y and z coordinates with controls.MoveTo, re-issuing the move
 * each frame until it is within 0.5 units. Return to position is switched off during the walk and
 * back on in every end hook, and only success records the arrival point. A keyboard interrupt
 * fails the walk.
 */
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Extensions;
using System;
using System.Globalization;
using UnityEngine;

namespace Renlavex.Actions
{
    [Serializable]
    public class WalkToSpot : Action
    {
        private const float DISTANCETHRESHOLD = .5f;

        public override string Name => "WalkToSpot";
        public override int ArgumentCount => 4;

        #region Action Management       
        private GameObject character;
        private Vector3 target;
        private CharacterControls controls;

        public WalkToSpot(params string[] arguments) : base(arguments) { }

        /// <summary>
        /// The target is used as parsed, y included, against the character's position after ResetY.
        /// </summary>
        private bool reachCondition => Vector3.Distance(character.transform.position.ResetY(), target) < DISTANCETHRESHOLD;

        protected override void OnStart()
        {
            character = GameObject.Find(Arguments[0]);
            // A locked character succeeds at once without moving, and this check comes before the
            // character is known to exist.
            if (Using.Locks.IsLocked(Arguments[0]))
            {
                Succeed();
                return;
            }
            float x = 0, y = 0, z = 0;
            // Arguments: character name, then x, y and z with a decimal point; any value that fails
            // to parse fails the action.
            if (!(float.TryParse(Arguments[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(Arguments[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) ||
                !float.TryParse(Arguments[3], NumberStyles.Float, CultureInfo.InvariantCulture, out z)) { Fail(); return; }

            target = new Vector3(x, y, z);

            if (character)
            {
                character.Character().controls.onKeyboardInterrupted = StopMoving;
                character.Character().animation.StopPlayingAnimation();
                controls = character.Character().controls;

                // Already at the spot, so it succeeds before subscribing or moving.
                if (reachCondition)
                {
                    Succeed();
                    return;
                }
                controls.returnToPosition = false;
                // The subscribed handler has an empty body, so walking messages never end this
                // walk; only OnUpdate, the keyboard hook or Stop do.
                Messenger.Listen += OnStoppedWalking;
                controls.MoveTo(target);
            }
            else
            {
                Fail();
            }
        }

        void OnStoppedWalking(string format, bool send, bool log = false) { }

        private void StopMoving()
        {
            if (Status == Status.Running)
            {
                Fail();
            }
        }
        #endregion

        /// <summary>
        /// Each frame either succeeds on arrival or sends MoveTo again.
        /// </summary>
        protected override void OnUpdate()
        {
            if (Status == Status.Running)
                if (character == null || target == null)
                {
                    Fail();
                }
                else if (reachCondition)
                    Succeed();
                else controls.MoveTo(target);
        }

        protected void UpdateRotation(Vector3 target)
        {
            Quaternion rotation = Quaternion.LookRotation(-character.transform.position + target);
            rotation = new Quaternion(0, rotation.y, 0, rotation.w);
            character.transform.rotation =
                Quaternion.Lerp(character.transform.rotation, rotation, Time.deltaTime / 10);
        }

        protected override void OnStop()
        {
            Messenger.Listen -= OnStoppedWalking;
            if (controls) controls.returnToPosition = true;
        }

        protected override void OnFail()
        {
            Messenger.Listen -= OnStoppedWalking;
            if (controls) controls.returnToPosition = true;
        }

        protected override void OnSucceed()
        {
            Messenger.Listen -= OnStoppedWalking;
            // Records the arrival point as returnPosition; stop and fail leave the earlier one.
            if (controls)
            {
                controls.returnToPosition = true;
                controls.returnPosition = character.transform.position;
            }
        }
    }
}

/*
 * Walks a character to a named target in its current place, steering every frame until it stands
 * within 0.2 units on the ground plane. Position gives the standing point, preferring a surface
 * ground point, then an interactable's arrow or an entity's default position, then a place's
 * spawn. Walking messages arrive through Messenger.Listen, and a character that keeps stopping
 * short fails the action, as do locks, a keyboard interrupt or a vanished target. Every end hook
 * unsubscribes and sets returnToPosition.
 */
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using UnityEngine;
using UnityEngine.AI;

namespace Renlavex.Actions
{
    [Serializable]
    public class WalkTo : Action
    {
        /// <summary>
        /// Number of stops short of the goal that are tolerated: the first five increment the
        /// counter and the sixth fails.
        /// </summary>
        private const int stopThreshold = 5;

        public override string Name => "WalkTo";
        public override int ArgumentCount => 2;
        private const float DISTANCETHRESHOLD = .2f;

        private GameObject characterObj;
        private Character character;
        private GameObject target;

        #region Action Management  
        public WalkTo(params string[] arguments) : base(arguments) { }

        private int stopCounter = 0;

        /// <summary>
        /// Dropping height keeps slopes or steps from blocking arrival, e.g. standing at (1,3,1)
        /// with the goal at (1,0,1.1) is 0.1 away and counts as reached.
        /// </summary>
        public Vector3 ZeroY(Vector3 t) { return new Vector3(t.x, 0, t.z); }
        private bool reachCondition => Vector3.Distance(ZeroY(characterObj.transform.position), ZeroY(Position(characterObj.transform).position)) < DISTANCETHRESHOLD;

        protected override void OnStart()
        {
            characterObj = GameObject.Find(Arguments[0]);
            // The lock is checked together with root, which is this action unless it has been
            // reassigned.
            if (Using.Locks.IsLocked(Arguments[0], root) || !characterObj || !(character = characterObj.Character()))
                Fail();
            else
            {
                // try to find the target
                // get target
                target = Place.Find(Arguments[1],characterObj.Character().CurrentPlace);

                // Assigning replaces any earlier interrupt handler, so only this walk reacts to
                // the keyboard.
                character.controls.onKeyboardInterrupted = StopMoving;
                character.animation.StopPlayingAnimation();

                // Position can return null, e.g. for an interactable with no arrow that is not an
                // entity, which fails here.
                if (target && characterObj && Position(character.transform))
                {
                    // if we are close enough, succeed
                    if (reachCondition)
                    {
                        Succeed();
                    }
                    else
                    {
                        // start moving
                        character.TryMoveTo(Position(character.transform).transform.position);

                        stopCounter = 0;
                        Messenger.Listen += OnStoppedWalking;
                    }
                }
                else
                {
                    Fail();
                }
            }
        }

        /// <summary>
        /// Counts a stop only while running, when the message names this character and says it
        /// stopped walking, neither side is locked, and the goal is not yet reached.
        /// </summary>
        void OnStoppedWalking(string format, bool send, bool log = false)
        {
            if (Status == Status.Running &&
                format.Contains(characterObj.name) &&
                format.ToLower().Contains("stopped walking") &&
                !(Using.Locks.IsLocked(characterObj.name) || Using.Locks.IsLocked(target.name)) &&
                !reachCondition)
                if (stopCounter < stopThreshold) stopCounter++; else Fail();
        }

        private void StopMoving()
        {
            if (Status == Status.Running)
            {
                Fail();
            }
        }
        #endregion

        private Transform Position(Transform relative)
        {
            Transform transform = null;

            if (target.GetComponent<SurfacePosition>())
            {
                transform = target.GetComponent<SurfacePosition>().GetGroundPosition(relative);
            }
            else if (target.Interactable())
            {
                Transform transform2 = target.Interactable().Arrow(relative);
                if (transform2 != null)
                    transform = transform2;
                else if (target.Entity())
                {
                    transform = target.Entity().DefaultPosition;
                }
            }
            else if (target.Place()) transform = target.Place().Spawn;
            else transform = target.transform;

            return transform;
        }

        /// <summary>
        /// The target is looked up again by name each frame, so one that leaves the character's
        /// place fails the walk; otherwise the character turns, checks arrival and re-issues the
        /// move.
        /// </summary>
        protected override void OnUpdate()
        {
            if (Status == Status.Running)
                if (Using.Locks.IsLocked(Arguments[0], root) || characterObj == null || target == null)
                {
                    // only fail if the target was explictly deleted or if the character is now locked
                    Fail();
                }
                else
                {
                    // update target
                    target = Place.Find(target.name, characterObj.Character().CurrentPlace);
                    if (!target)
                    {
                        Fail();
                    }
                    else
                    {
                        UpdateRotation(Position(characterObj.transform));
                        if (reachCondition)
                            Succeed();
                        else character.TryMoveTo(Position(characterObj.transform).transform.position);
                    }
                }
        }

        /// <summary>
        /// Keeps only the yaw part of the look rotation and blends by deltaTime/10, e.g. about
        /// 0.0017 per frame at 60 fps, which gives a slow turn.
        /// </summary>
        protected void UpdateRotation(Transform target)
        {
            Quaternion rotation = Quaternion.LookRotation(-characterObj.transform.position + target.transform.position);
            rotation = new Quaternion(0, rotation.y, 0, rotation.w);
            characterObj.transform.rotation =
                Quaternion.Lerp(characterObj.transform.rotation, rotation, Time.deltaTime / 10);
        }

        protected override void OnStop()
        {
            // Stop goes through OnStop rather than OnFail, so both must unsubscribe.
            Messenger.Listen -= OnStoppedWalking;
            if (character) character.controls.returnToPosition = true;
        }

        protected override void OnFail()
        {
            Messenger.Listen -= OnStoppedWalking;
            if (character) character.controls.returnToPosition = true;
        }

        protected override void OnSucceed()
        {
            Messenger.Listen -= OnStoppedWalking;
            if (character)
            {
                character.controls.returnToPosition = true;
                // Only success records the arrival point as the return position; stop and fail
                // keep the earlier one.
                character.controls.returnPosition = characterObj.transform.position;
            }
        }
    }
}

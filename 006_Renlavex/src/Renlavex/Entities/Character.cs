/*
 * Drives a humanoid entity: it forwards animation requests to its CharacterAnimation, movement to
 * its CharacterControls, and parents held items to hand bones found by name in Start. Movement
 * calls check Standing first; a seated character plays the Getup animation, and only when that
 * finishes does it clear its occupied position and move. Look and effect anchors are resolved
 * lazily from child transforms, and a Feet child is created on demand.
 */
using Renlavex.Controls;
using Renlavex.Extensions;
using System;
using UnityEngine;

namespace Renlavex.Entities {
    [RequireComponent(typeof(Interactable))]
    [RequireComponent(typeof(CharacterAnimation))]
    [RequireComponent(typeof(CharacterControls))]
    [RequireComponent(typeof(Position))]
    [RequireComponent(typeof(cakeslice.Outline))]

    public class Character : Entity, IPlaceable<Character> {
        public CharacterProfile profile = new CharacterProfile();

        #region hands and eyes
        const string LEFTHAND = "hand_l";
        const string RIGHTHAND = "hand_r";

        Transform leftHand;
        Transform rightHand;

        Transform eyes;
        #endregion

        public CharacterAnimation animation;
        public CharacterControls controls;
        CharacterIK _IK;
        Transform _feet;
        public OccupiedPosition<Character> occupiedPosition = null;

        /// <summary>
        /// Prefers a child named Eyes anywhere below the character and falls back to the base look
        /// position; the result is cached once found.
        /// </summary>
        public override Transform LookPosition {
            get {
                if (eyes == null) eyes = transform.Find("Eyes", true);
                if (eyes == null) eyes = base.LookPosition;

                return eyes;
            }
        }

        /// <summary>
        /// Applies the animator's root-motion deltas for this frame: position is added in world
        /// space, and the rotation delta is composed after the current rotation.
        /// </summary>
        internal void OnAnimationMove(Animator animator) {
            transform.position += animator.deltaPosition;
            transform.rotation *= animator.deltaRotation;
        }

        public CharacterIK IK {
            get {
                if (_IK == null) _IK = GetComponentInChildren<CharacterIK>();
                return _IK;
            }
        }

        public bool Standing {
            get {
                return animation.IsStanding();
            }
            set {
                animation.SetStanding(value);
            }
        }

        /// <summary>
        /// Created on first use as an empty child with local position zero, so it sits at the
        /// character's own origin.
        /// </summary>
        internal Transform feet {
            get {
                if (_feet == null) {
                    GameObject gameobject = new GameObject("Feet");
                    gameobject.transform.SetParent(transform, false);
                    _feet = gameobject.transform;
                }

                return _feet;
            }
        }

        /// <summary>
        /// Only the Overhead tag uses the base lookup; any other tag anchors the effect at the
        /// feet.
        /// </summary>
        internal override Transform GetEffectPosition(string tag) {
            switch (tag) {
                case "Overhead": return base.GetEffectPosition(tag);
            }

            return feet;
        }

        /// <summary>
        /// When seated, the move waits for StandUp to finish, and after runs just before the move;
        /// when already standing, after is never called.
        /// </summary>
        internal void TryMove(float x, float y, Action after = null) {
            if (Standing) controls.Move(x, y);
            else StandUp(() => {
                after?.Invoke();
                controls.Move(x, y);
            });
        }

        internal void TryMoveTo(UnityEngine.Vector3 point, Action after = null) {
            if (Standing) controls.MoveTo(point);
            else StandUp(() => {
                after?.Invoke();
                controls.MoveTo(point);
            });
        }

        public OccupiedPosition<Character> GetOccupiedPosition() {
            return occupiedPosition;
        }

        /// <summary>
        /// Any other exit event from the Getup animation is ignored, so Standing stays unchanged
        /// and onFinish does not run.
        /// </summary>
        public void StandUp(Action onFinish = null) {
            this.Animate(Animations.Getup, (a) => {
                if(a == CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished) {
                    Standing = true;
                    occupiedPosition = null;

                    onFinish?.Invoke();
                }
            });
        }

        /// <summary>
        /// Searched on every access; the camera may be inactive, and null is returned when no
        /// CameraRig child exists.
        /// </summary>
        public UnityEngine.Camera CameraRig {
            get {
                Transform r = transform.Find("CameraRig", true);
                if (r) return r.GetComponentInChildren<UnityEngine.Camera>(true);
                else return null;
            }
        }

        /// <summary>
        /// Hands are matched by exact name, breadth-first; hands already assigned are kept.
        /// </summary>
        void Start() {
            animation = GetComponent<CharacterAnimation>();
            controls = GetComponent<CharacterControls>();

            if (!leftHand) leftHand = gameObject.FindRecursive(LEFTHAND).transform;
            if (!rightHand) rightHand = gameObject.FindRecursive(RIGHTHAND).transform;
        }

        [Serializable]
        public enum Animations {
            None,
            Die,
            Take,
            Pocket,
            Unpocket,
            Draw,
            Sheathe,
            Drink,
            Attack,
            Hit,
            Open,
            Open2,
            Sit,
            Run,
            Put,
            Kneel,
            Pickup,
            MDance,
            FDance,
            Give,
            Walk,
            Cast,
            Idle,
            Dodge,
            CastSelf,
            PutDown,
            Getup,
            OpenChest,
            CloseChest,
            Standing,
            Lying,
        }

        public void Animate(Animations clip, Action<CharacterAnimation.AnimationExitEvent> OnDonePlaying = null, bool reset = true) {
            animation.Play(clip, OnDonePlaying, reset);
        }

        internal void HoldLeft(GameObject item) {
            Hold(item, leftHand);
        }

        internal void HoldRight(GameObject item) {
            Hold(item, rightHand);
        }

        /// <summary>
        /// The first Item already under the hand is sent to Limbo, then the target is snapped onto
        /// the hand's palm child and its Item offset is applied, so the target needs an Item
        /// component.
        /// </summary>
        void Hold(GameObject target, Transform hand) {
            Item item = hand.GetComponentInChildren<Item>();
            if (item) {
                item.gameObject.Banish();
            }

            target.transform.SetParent(hand.Find("palm"));
            target.transform.localPosition = Vector3.zero;
            target.transform.localEulerAngles = Vector3.zero;
            target.Item().AdjustHandOffset();
        }

        /// <summary>
        /// Only the left hand is searched, by name at any depth.
        /// </summary>
        public bool IsHolding(string item) {
            return leftHand.Find(item, true);
        }

        internal bool IsHoldingItem() {
            return leftHand.GetComponentInChildren<Item>();
        }
    }

    [System.Serializable]
    public class CharacterProfile {
        public string hairStyle;
        public string hairColor;
        public int age;
        public string eyeColor;
        public string skinColor;
        public string outfit;
    }
}

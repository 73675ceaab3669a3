using Renlavex.Entities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Controls
{
    /// <summary>
    /// Plays a character's animations on the Animator of its model. Each animation's state is
    /// tagged with the animation's name; its AnimationBehaviour reports the state's exit to the
    /// callback registered under that tag's hash.
    /// </summary>
    public class CharacterAnimation : MonoBehaviour
    {
        public enum AnimationExitEvent
        {
            OnNoTransitionOrFullyFinished,
            OnFinished
        }

        public Dictionary<int, Action<AnimationExitEvent>> OnAnimationFinished { get; } = new Dictionary<int, Action<AnimationExitEvent>>();

        private Animator animator => GetComponentInChildren<Animator>();

        /// <summary>
        /// Triggers the animation; reset first clears the triggers of earlier requests that have not
        /// played yet. The callback replaces any earlier one for the same animation.
        /// </summary>
        public void Play(Character.Animations clip, Action<AnimationExitEvent> onDonePlaying = null, bool reset = true)
        {
            if (reset)
                foreach (string name in Enum.GetNames(typeof(Character.Animations)))
                    animator.ResetTrigger(name);
            OnAnimationFinished[Animator.StringToHash(clip.ToString())] = onDonePlaying;
            animator.SetTrigger(clip.ToString());
        }

        public void StopPlayingAnimation()
        {
            Play(Character.Animations.Idle);
        }

        public bool IsStanding()
        {
            return animator.GetBool(Character.Animations.Standing.ToString());
        }

        public void SetStanding(bool standing)
        {
            animator.SetBool(Character.Animations.Standing.ToString(), standing);
        }
    }
}

using Renlavex.Extensions;
using System;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities {
    /// <summary>
    /// Bridges animation clip events to one C# callback at a time.
    /// </summary>
    public class AnimEvent : MonoBehaviour {
        /// <summary>
        /// delae with data returned from the event
        /// </summary>
        public delegate void AEvent();

        /// <summary>
        /// event to execute when the animation event is triggered.
        /// </summary>
        Action onEvent;

        /// <summary>
        /// callback from the animation event.
        /// </summary>
        public void NewEvent() {
            // One-shot: the callback is cleared after running, so a clip event that fires again
            // does nothing until AddEvent sets a new callback.
            if (onEvent != null) {
                onEvent();
                onEvent = null;
            }
        }

        /// <summary>
        /// add an event to the animation event of a selected animation clip.
        /// also, checks if the same name of the animation event exists in the given animation clip anymore.
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="clipName"></param>
        /// <param name="result"></param>
        public void AddEvent(AnimationEvent evt, string clipName, Action result) {
            evt.functionName = nameof(NewEvent);
            // Replaces any callback still waiting, so only the latest request is run.
            onEvent = result;

            AnimationClip clip = GetComponent<Animator>().GetAnimationClip(clipName);
            // Clip events are deduplicated by stringParameter, so repeated calls do not stack
            // events. Any other event on the clip with the same stringParameter blocks this one.
            if (!clip.events.Any(z => z.stringParameter.Equals(evt.stringParameter))) clip.AddEvent(evt);
        }
    }
}

using UnityEngine;

namespace Renlavex.Extensions
{
  public static class AnimatorExtension
  {
    /// <summary>
    /// The transition time in seconds, before it is converted to a fraction of the clip.
    /// </summary>
    public const float DEFAULT_TRANSITION_TIME = 0.1f;

		/// <summary>
		/// Starts transition to given animation state using DEFAULT_TRANSITION_TIME and the normalized animation clip times.
		/// </summary>
		public static void CrossFade(this Animator animator, string stateName)
		{
			float desiredTime = DEFAULT_TRANSITION_TIME;
			float currentClipLength = animator.GetCurrentAnimatorStateInfo(0).length;
			// CrossFade takes a fraction of the current clip. For example, 0.1 s over a 2 s clip
			// gives 0.05. A zero-length state has no fraction to take, so it gives 0 and the change
			// is immediate.
			float normalizedTransition = currentClipLength > 0 ? desiredTime / currentClipLength : 0;

			// -1 and NegativeInfinity keep Unity's defaults of any layer and no forced start time.
			int layer = -1;
			float time = float.NegativeInfinity;

			animator.CrossFade(stateName, normalizedTransition, layer, time);
		}

		/// <summary>
		/// Gets the animation clip.
		/// </summary>
		/// <returns>The animation clip.</returns>
		/// <param name="clipName">Clip name.</param>
		public static AnimationClip GetAnimationClip(this Animator animator, string clipName)
    {
      // Returns the first clip with this name in the controller, or null if none matches.
      foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
        if (clip.name == clipName)
          return clip;

      return null;
    }

		/// <summary>
		/// Clips the length.
		/// </summary>
		/// <returns>The length.</returns>
		/// <param name="clipName">Clip name.</param>
		public static float ClipLength(this Animator animator, string clipName)
		{
			AnimationClip clip = animator.GetAnimationClip(clipName);

			// NaN when no clip has this name, so callers must check before using the value.
			return clip ? clip.length : float.NaN;
		}
  }
}

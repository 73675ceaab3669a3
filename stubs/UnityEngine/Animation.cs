// Stand-in for the Unity engine: animators, animations and their clips. Nothing plays; an
// Animator only keeps the parameters set on it.
namespace UnityEngine
{
    using System.Collections.Generic;

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public bool applyRootMotion { get; set; }
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();

        /// <summary>
        /// This uses .NET's string hash, not Unity's, so the values will not match what Unity gives
        /// for the same name.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
        /// <summary>
        /// A trigger stays set until ResetTrigger, whereas Unity also clears it when a transition
        /// uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public bool IsInTransition(int layerIndex) => false;
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTime) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight) { }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
    }

    public struct AnimatorStateInfo
    {
        public int tagHash => 0;
        public int fullPathHash => 0;
        public float length => 0;
    }

    public enum AvatarIKGoal
    {
        LeftHand,
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips => new AnimationClip[0];
    }

    /// <summary>
    /// The callbacks an Animator's states would call; no state is ever entered here.
    /// </summary>
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        /// <summary>
        /// Each lookup gives a fresh state, so speed or time set on it is lost; Unity keeps one
        /// state per clip.
        /// </summary>
        public AnimationState this[string name] => new AnimationState();

        public void Play() { }
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1;
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();

        public float length => 0;
        public AnimationEvent[] events => clipEvents.ToArray();

        public void AddEvent(AnimationEvent evt) => clipEvents.Add(evt);
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public string stringParameter { get; set; } = "";
    }

    /// <summary>
    /// A curve without keys, which is 0 everywhere.
    /// </summary>
    public class AnimationCurve
    {
        public float Evaluate(float time) => 0;
    }
}

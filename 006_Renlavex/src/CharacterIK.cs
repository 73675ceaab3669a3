/*
 * Drives inverse kinematics for a character's left hand and head look-at. SetLeftHand stores a
 * target position and zeroes the animator's Extend parameter. On each IK pass that parameter's
 * value becomes the left-hand weight. LookAt fades the look weight up toward 0.7 over about one
 * second, or fades it back to zero when given null. Update advances the fade and OnAnimatorIK
 * applies the weights and the targets.
 */
using UnityEngine;

public class CharacterIK : MonoBehaviour
{
    [SerializeField]
    private Animator animator;
    const string LEFTHANDPARAMETER = "Extend";

    Vector3? lhPos;

    [SerializeField]
    private bool looking = false;

    [SerializeField]
    private Transform lookPosition;
    [SerializeField]
    private float lookWeight = 0;
    const float maxLookWeight = 0.7f;


    void OnValidate()
    {
        animator = GetComponent<Animator>();
    }

    bool reset;

    
    float t;

    public void SetLeftHand(Transform transform)
    {
        animator.SetFloat(LEFTHANDPARAMETER, 0);
        lhPos = transform.position;
    }

    void OnAnimatorIK(int layer)
    {
        if (lhPos!=null&& animator)
        {
            Debug.LogWarning(animator.GetFloat(LEFTHANDPARAMETER));
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, animator.GetFloat(LEFTHANDPARAMETER));
            animator.SetIKPosition(AvatarIKGoal.LeftHand, lhPos.Value);
        }

        // Body weight is 0, the head takes the look weight and the eyes take twice that, capped at
        // 1; for example, a weight of 0.35 gives eyes 0.7, and the 0.7 maximum gives eyes 1.
        animator.SetLookAtWeight(lookWeight, 0, lookWeight, Mathf.Min(1,lookWeight*2));
        if (lookPosition)
        {
            animator.SetLookAtPosition(lookPosition.position);
        }

    }

    internal void LookAt(Transform transform)
    {
        t = 0;
        looking = transform != null;
        if (looking)
            lookPosition = transform;

    }

    void Update()
    {
        if (looking)
        {
            lookWeight = Mathf.Lerp(0, maxLookWeight, t);
            if (t <= 1)
                t += 1 * Time.deltaTime;
        }
        else if (lookWeight > 0)
        {
            // Fading out depends on LookAt having reset t to 0. With t at 0.5 the weight is 0.35,
            // and Lerp clamps t, so values past 1 keep the weight at 0.
            lookWeight = Mathf.Lerp(maxLookWeight, 0, t);
            if (t <= 1)
                t += 1 * Time.deltaTime;
        }
    }
}

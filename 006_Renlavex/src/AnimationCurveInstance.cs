/*
 * Wraps a curve set in the inspector as a component, so other code can sample it by passing a
 * value to Evaluate.
 */
using UnityEngine;

public class AnimationCurveInstance : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve curve;

    public float Evaluate(float value)
    {
        return curve.Evaluate(value);
    }
}

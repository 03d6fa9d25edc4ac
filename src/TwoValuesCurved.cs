using System;
using UnityEngine;

[Serializable]
public class TwoValuesCurved : TwoValues
{
    public AnimationCurve curve;

    public TwoValuesCurved()
        : base()
    {
        curve = AnimationCurve.Linear(0, 0, 1, 1);
    }

    /// <summary>
    /// Passing no curve takes the linear one, as the parameterless constructor does.
    /// </summary>
    public TwoValuesCurved(float first, float second, AnimationCurve curve = null)
        : base(first, second)
    {
        this.curve = curve != null ? curve : AnimationCurve.Linear(0, 0, 1, 1);
    }

    /// <summary>
    /// Maps the curve's output onto the range, e.g. min 10, max 20, curve value 0.5 gives 15;
    /// outputs beyond 0..1 go past the range.
    /// </summary>
    public float GetValueAt(float i)
    {
        return min + (max - min) * curve.Evaluate(i);
    }
}

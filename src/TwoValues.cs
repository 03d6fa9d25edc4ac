/*
 * Serializable pair of floats whose min/max, left/right and from/to properties all read and write
 * the same two fields: min, left and from map to first, and max, right and to map to second.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TwoValues
{
    public float first;
    public float second;

    public TwoValues()
    {
        first = 0;
        second = 0;
    }

    public TwoValues(float first, float second)
    {
        this.first = first;
        this.second = second;
    }

    /// <summary>
    /// Setting both ends to one value gives an empty range.
    /// </summary>
    public void SetBoth(float value)
    {
        first = value;
        second = value;
    }

    // Min alias
    public float min { get { return first; } set { first = value; } }

    // Max alias
    public float max { get { return second; } set { second = value; } }

    // left alias
    public float left { get { return first; } set { first = value; } }

    // right alias
    public float right { get { return second; } set { second = value; } }

    // from alias
    public float from { get { return first; } set { first = value; } }

    // to alias
    public float to { get { return second; } set { second = value; } }
}

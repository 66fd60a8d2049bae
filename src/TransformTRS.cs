/*
 * Serializable position, rotation and scale, all zero by default; Clone copies all three, since
 * Vector3 is a value type.
 */
using UnityEngine;

[System.Serializable]
public class TransformTRS
{
    public Vector3 pos;
    public Vector3 rot;
    public Vector3 scale;

    public TransformTRS()
    {
        pos = rot = scale = Vector3.zero;
    }

    public TransformTRS Clone()
    {
        return (TransformTRS)this.MemberwiseClone();
    }
}

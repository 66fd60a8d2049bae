using UnityEngine;

/// <summary>
/// The touch area that turns the camera: the drag of this frame.
/// </summary>
public class InputTouchScreen : MonoBehaviour
{
    public Vector2 delta;
}

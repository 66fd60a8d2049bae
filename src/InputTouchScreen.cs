using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The touch area of the screen: a finger put down on its left half is the move stick, on its
/// right half it turns the camera.
/// </summary>
public class InputTouchScreen : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// The turning finger's drag of this frame, in pixels.
    /// </summary>
    public Vector2 delta;
    /// <summary>
    /// The stick's finger away from where it went down, in stick radii (at most 1 each way).
    /// </summary>
    public Vector2 stick;
    public float stickRadius_rel = 0.1f;

    int stickID = -1;
    int turnID = -1;
    Vector2 stickFixedPos;
    Vector2 turnLastPos;

    public void OnPointerDown(PointerEventData pointerData)
    {
        if (pointerData.pressPosition.x < Screen.width / 2f) {
            stickID = pointerData.pointerId;
            stickFixedPos = pointerData.pressPosition;
        } else {
            turnID = pointerData.pointerId;
            turnLastPos = pointerData.pressPosition;
        }
    }

    void Update()
    {
        stick = delta = Vector2.zero;
        bool isStick = false, isTurn = false;
        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Ended) continue;
            if (touch.fingerId == stickID) {
                isStick = true;
                Vector2 offset = (touch.position - stickFixedPos) / (Screen.height * stickRadius_rel);
                stick = new Vector2(Mathf.Clamp(offset.x, -1f, 1f), Mathf.Clamp(offset.y, -1f, 1f));
            }
            if (touch.fingerId == turnID) {
                isTurn = true;
                delta = touch.position - turnLastPos;
                turnLastPos = touch.position;
            }
        }
        if (!isStick) stickID = -1;
        if (!isTurn) turnID = -1;
    }
}

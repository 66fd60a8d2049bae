/*
 * Turns touches on one on-screen button into tap, hold and release events, each tagged with the
 * button's type. It sends them to every listener registered through AddImplementation. A forwarded
 * pointer-down starts tracking a finger, and Update then polls that finger by id each frame.
 * Elapsed time and average drift decide whether the press becomes a click followed by holds, or is
 * dropped. Other scripts also read isClicked and curState directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_ButtonController : MonoBehaviour {

    public enum ButtonType {
        notStated = 0,
        fire,
        aim,
        crouch,
        buy,
        stats,
        pause,
        cancel,
        OK,
        control1,
        control2,
        control3
    }
    public bool isOnPointerUpOnly;
    public ButtonType buttonType;

    Animator animator;
    public float waitTime;
    public float moveSpeed_relative;
    [HideInInspector]
    public ButtonState curState = ButtonState.pointerNotFixed;
    int curTouchID = -1;
    Vector2 curTouchPos = Vector2.zero;
    public bool isClicked;
    bool isPointerFixed;
    Vector2 touchFixedPos;
    float touchFixedTime;
    public Text text;
    public List<IUI_Button> events_buttonImpl;
    bool isPointerOnObject;

    #region enums
    public enum ButtonState {
        pointerFixed,
        pointerNotFixed,
        pointerDown
    }
    #endregion
    #region unity_bullshit
    private void Awake() {
        animator = GetComponent<Animator>();
    }
    #endregion
    // Use this for initialization
    void Start() {

    }
    /// <summary>
    /// Returns true and refreshes curTouchPos only while the finger with this id is on screen and
    /// not Ended. Otherwise curTouchPos keeps its last value.
    /// </summary>
    private bool FindTouch(int id) {
        bool isFound = false;
            
            for (int i = 0; i < Input.touchCount; i++) {
                Touch touch = Input.GetTouch(i);
                if(touch.fingerId == id) {
                    if(touch.phase == TouchPhase.Ended) {
                        isFound = false;
                    } else {
                        curTouchPos = touch.position;
                        isFound = true;
                    }
                    break;
                }
            }
            if (isFound) {
                return true;
            } else {
                return false;
            }
    }
    #region button_functions
    public void AddImplementation(IUI_Button impl) {
        if (events_buttonImpl == null) {
            events_buttonImpl = new List<IUI_Button>();
        }
        events_buttonImpl.Add(impl);
    }
    /// <summary>
    /// Besides notifying listeners, every click raises countShotRight whatever the button type, and
    /// sets the animator's OnClick flag, which Update clears once the state is idle.
    /// </summary>
    public void OnClick() {
        ManagerStatistics.instance.statistics.countShotRight++;
        animator.SetBool("OnClick", true);
        isClicked = true;
        if(events_buttonImpl!=null)
            for(int i=0; i<events_buttonImpl.Count; i++) {
                events_buttonImpl[i].OnClick(buttonType);
            }
    }
    public void SetActive(bool isEnabled) {
        curState = ButtonState.pointerNotFixed;
        gameObject.SetActive(isEnabled);
    }
    public void OnButtonHold() {
        if (events_buttonImpl != null)
            for (int i = 0; i < events_buttonImpl.Count; i++) {
                events_buttonImpl[i].OnButtonHold(buttonType);
            }
    }
    public void OnButtonUp(){
        if (events_buttonImpl != null)
            for (int i = 0; i < events_buttonImpl.Count; i++) {
                events_buttonImpl[i].OnButtonUp(buttonType);
            }
    }
    #endregion
    // Update is called once per frame
    void Update() {
        // Reset at the start of each frame, so a click raised during this Update stays visible to
        // other scripts until this method runs again.
        isClicked = false;

        if (curState == ButtonState.pointerNotFixed) {
            animator.SetBool("OnClick", false);
        }
        if (curState == ButtonState.pointerFixed) {
            if (FindTouch(curTouchID)) {
                if (!isOnPointerUpOnly) {
                    if (Time.time - touchFixedTime > waitTime) {
                        // Average drift in screen heights per second. For example, 54 px on a 1080
                        // px screen after 0.5 s gives 0.05 / 0.5 = 0.1, which becomes a hold only
                        // if moveSpeed_relative is above 0.1.
                        float moveSpeed = (Vector2.Distance(touchFixedPos, curTouchPos)) / (Screen.height) / (Time.time - touchFixedTime);
                        if (moveSpeed < moveSpeed_relative) {
                            OnClick();
                            curState = ButtonState.pointerDown;
                        } else {
                            curState = ButtonState.pointerNotFixed;
                        }
                    }
                } else {
                    // Abandons the press if the pointer left the object or drifted more than 5% of
                    // the screen height.
                    if (isPointerOnObject == false || (Vector2.Distance(touchFixedPos, curTouchPos) / Screen.height) > 0.05f) {
                        curState = ButtonState.pointerNotFixed;
                    }
                }
            } else {
                // The finger lifted while still undecided, including before waitTime, so the press
                // counts as a tap and sends click and release together.
                curState = ButtonState.pointerNotFixed;
                OnClick();
                OnButtonUp();
            }
        }
        if (curState == ButtonState.pointerDown) {
            if (FindTouch(curTouchID)) {
                OnButtonHold();
            } else {
                OnButtonUp();
                curState = ButtonState.pointerNotFixed;
            }
        }
        
    }

    public void OnPointerUp(PointerEventData pointerData) {

    }
    public void OnPointerDown(PointerEventData pointerData) {
        // Presses that arrive while a finger is already tracked are ignored.
        if (curState == ButtonState.pointerNotFixed) {
            curTouchID = pointerData.pointerId;
            touchFixedPos = pointerData.pressPosition;
            touchFixedTime = Time.time;
            curState = ButtonState.pointerFixed;
            isPointerOnObject = true;
        }
    }
    public void OnPointerExit(PointerEventData pointerData) {
        if (pointerData.pointerId == curTouchID) {
            isPointerOnObject = false;
        }
    }
    
}

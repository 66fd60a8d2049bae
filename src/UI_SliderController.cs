/*
 * Reads swipes and long presses on a slider control. With WeaponSelect it drives the weapon
 * carousel; with GrenadeSelect it drives the grenade picker. A press from UI_ButtonTrigger arms
 * the state machine. Update then polls the finger each frame: a fast swipe along the slider's axis
 * within waitTime starts a slide, a quick release counts as a tap, and a long press opens the
 * grenade picker. While dragging, the finger's offset is turned into a 0-1 slide coefficient for
 * the list. On release, the selected weapon or the click action is sent to every listener added
 * with SetActionImpl.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

public class UI_SliderController : MonoBehaviour {


    [System.Serializable]
    public class WeaponSelectSlider {
        public Image[] UI_arrows;
        public Text UI_cartrigeMagazine;
        public Text UI_cartrigeLeft;
        public Text UI_div;
    }
    
    public SlideMenuType sliderType = SlideMenuType.WeaponSelect;
    public UI_SlideListController UI_sliderList;
    public UI_GrenadeSelectController UI_grenadeSelectController;
    public WeaponSelectSlider wType;
    public UI_PMButtonType onClickType;

    Animator animator;
    public float waitTime;
    public float moveSpeed_relative;
    public float fadingTime;

    [HideInInspector]
    public bool isClicked;
    public float thresholdSpeed;
    public float thresholdAngle;
    public AnimationCurve thresholdCoeffCurve_speed;
    bool isPointerFixed;
    Vector2 touchFixedPos;
    float touchFixedTime;
    [HideInInspector]
    public ButtonState curState = ButtonState.pointerNotFixed;
    /// <summary>
    /// Filled only through SetActionImpl; the notify methods below iterate it without a null check,
    /// so a listener must be registered before any event fires.
    /// </summary>
    List<IUI_Interactable> listenerlist;
    [HideInInspector]
    public int curTouchID = -1;
    Vector2 curTouchPos = Vector2.zero;
    public Text text;
    //weapon select slide vars
    Vector3 slideFixPos;
    float curSlideCoeff;
    float curAlpha = 255f;
    public float slideDist_rel;
    public IUI_Interactable IUI;
    float fadeStartTime;
    float fadeEndTime;
    #region enums
    public enum ButtonState {
        pointerFixed,
        pointerNotFixed,
        pointerDown
    }
    public enum SlideMenuType {
        WeaponSelect = 0,
        GrenadeSelect,
        NotStated
    }
    #endregion
    #region unity_bullshit
    private void Awake() {
    }
    private void Start() {
        if (sliderType == SlideMenuType.GrenadeSelect) {
            UI_grenadeSelectController.UI_grenadeSliderController = this;
        }
        
        // The text field shows the graphics device name.
        text.text = " " + SystemInfo.graphicsDeviceName;
    }
    #endregion
    public void SetActionImpl(IUI_Interactable action) {
        if (listenerlist == null) {
            listenerlist = new List<IUI_Interactable>();
        }
        listenerlist.Add(action);
    }
    #region button_functions
    
    public void UpdateGrenadeList(List<Weapon> list, int defaultWeapon, bool isToSetDefault) {
        UI_grenadeSelectController.CreateUpdateList(list, defaultWeapon, isToSetDefault);
    }
    public void UpdateGunList(List<Weapon> list, int defaultWeapon) {

        UI_sliderList.CreateUpdateList(list, defaultWeapon);
        // Right after the carousel is rebuilt, listeners are told the default weapon is selected.
        OnWeaponSelected(UI_sliderList.GetWeaponItem(defaultWeapon));
    }

    public void SetDeafaultWeapon(int weapoNo) {
        if(sliderType == SlideMenuType.WeaponSelect)
         UI_sliderList.SetDeafultWeapon(weapoNo);
        if (sliderType == SlideMenuType.GrenadeSelect) {

        }
    }

    /// <summary>
    /// Same lookup as the button controller: true only while the finger is present and not Ended,
    /// refreshing curTouchPos.
    /// </summary>
    bool FindTouch(int id) {
        bool isFound = false;

        for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.GetTouch(i);
            if (touch.fingerId == id) {
                if (touch.phase == TouchPhase.Ended) {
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
    /// <summary>
    /// Sends this slider's configured onClickType to every listener.
    /// </summary>
    void OnClick() {
        for (int i = 0; i < listenerlist.Count; i++) {
            listenerlist[i].OnClick(onClickType);
        }
    }
    /// <summary>
    /// Notifies listeners with the WeaponSwitch action.
    /// </summary>
    void OnSwitched() {
        for (int i = 0; i < listenerlist.Count; i++) {
            listenerlist[i].OnClick(UI_PMButtonType.WeaponSwitch);
        }
    }
    void OnWeaponSelected(Weapon weapon) {
        for (int i = 0; i < listenerlist.Count; i++) {
            listenerlist[i].OnWeaponSelected(weapon);
        }
    }

    void OnPointerFixed() {
        

        float deltaTime = Time.time - touchFixedTime;
        if (deltaTime < waitTime) {
            if (FindTouch(curTouchID)) {
                // Average speed in screen heights per second since the press.
                float moveSpeed = ((touchFixedPos - curTouchPos).magnitude) / (Screen.height) / deltaTime;
                if (moveSpeed > thresholdSpeed) {
                    Vector2 directionReference;
                    if (sliderType == SlideMenuType.WeaponSelect) {
                        directionReference = new Vector2(1, 0);
                    } else {
                        directionReference = new Vector2(0, 1);
                    }
                    Vector2 actualDirection = (curTouchPos - touchFixedPos).normalized;
                    float angle1 = Vector2.Angle(directionReference, actualDirection);
                    float angle2 = Vector2.Angle(-directionReference, actualDirection);
                    // Accepts movement in either direction along the axis. For example, a
                    // direction of (0.9, 0.44) is about 26 degrees from (1, 0), so it starts a
                    // weapon slide when thresholdAngle is 30.
                    if (angle1 < thresholdAngle || angle2 < thresholdAngle) {
                        FixPointer(false);
                    }
                }
            } else {
                OnTouchInterrupted();
            }
        } else {
            // No qualifying swipe within waitTime: the weapon slider gives up, and the grenade
            // slider treats it as a long press.
            OnWaitTimeout();
        }
    }
    void FixPointer(bool isWaitTimeout) {
        slideFixPos = curTouchPos;
        if (isWaitTimeout == false) {
            if(sliderType == SlideMenuType.WeaponSelect)
            UI_sliderList.StartSliding();
            curState = ButtonState.pointerDown;
        }
        // The grenade picker opens both on a swipe and on a long press. Only the weapon carousel
        // needs a swipe.
        if(sliderType == SlideMenuType.GrenadeSelect) {
            UI_grenadeSelectController.SetActive(true);

            curState = ButtonState.pointerDown;
        }

    }
    void OnWaitTimeout() {
        if (sliderType == SlideMenuType.WeaponSelect) {
            curState = ButtonState.pointerNotFixed;
        }
        if (sliderType == SlideMenuType.GrenadeSelect) {
            FixPointer(true);
        }


    }
    /// <summary>
    /// Release before waitTime: the weapon slider fires its click action. The grenade slider fires
    /// a click for the cancel item, or selects the default grenade if any remain.
    /// </summary>
    void OnTouchInterrupted() {
        
        if (sliderType == SlideMenuType.WeaponSelect) {
            curState = ButtonState.pointerNotFixed;
            OnClick();
        }
        if (sliderType == SlideMenuType.GrenadeSelect) {
            curState = ButtonState.pointerNotFixed;
            UI_GrenadeSelectItem item = UI_grenadeSelectController.GetDefaultItem();
            if (item.isCancelItem) {
                OnClick();
            } else if (item.weapon != null && item.weapon.quant > 0) {
                OnWeaponSelected(item.weapon);
            }
        }
    }
    void OnPointerDown() {
        if (FindTouch(curTouchID)) {

            if (sliderType == SlideMenuType.WeaponSelect) {
                // Horizontal offset in units of slideDist_rel screen heights. For example, 216 px
                // on a 1080 px screen with slideDist_rel 0.4 gives 0.2 / 0.4 = 0.5.
                curSlideCoeff = (curTouchPos.x - slideFixPos.x) / Screen.height / slideDist_rel;
            }
            if (sliderType == SlideMenuType.GrenadeSelect) {
                // The travel grows with the item count. With slideDist_rel 0.4 and 8 items, dist
                // is 0.8, so dragging 432 px down on 1080 px gives 0.4 / 0.8 = 0.5. Downward
                // movement is positive.
                float dist = slideDist_rel * (UI_grenadeSelectController.listItem.Count / 4f);
                curSlideCoeff = -(curTouchPos.y - slideFixPos.y) / Screen.height / dist;
                // Past either end, the anchor is moved so the coefficient sits at 1 or 0 next
                // frame, and reversing the drag responds at once.
                if (curSlideCoeff > 1f) {
                    slideFixPos.y = curTouchPos.y + Screen.height * dist;
                }
                if (curSlideCoeff < 0) {
                    slideFixPos.y = curTouchPos.y;
                }
                curSlideCoeff = Mathf.Clamp(curSlideCoeff, 0.01f, 0.99f);
            }
        } else {
            curState = ButtonState.pointerNotFixed;
            float deltaTime = Time.time - touchFixedTime;
            float moveSpeed = ((touchFixedPos - curTouchPos).magnitude) / (Screen.height) / deltaTime;
            if (sliderType == SlideMenuType.WeaponSelect) {
                // On release, the distance needed is scaled by the speed curve.
                float curSlideCoeff = (curTouchPos.x - slideFixPos.x) / Screen.height / (slideDist_rel * thresholdCoeffCurve_speed.Evaluate(moveSpeed));
                // The switch is committed only when the curve-scaled offset exceeds 0.4 in either
                // direction, a GameController exists, and the match is not SniperDuel.
                if (GameController.instance != null && GameController.instance.matchType != MatchType.SniperDuel &&
                    Mathf.Abs(curSlideCoeff) > 0.4f) {
                    UI_sliderList.FinishSliding(true);
                    Weapon w = UI_sliderList.GetCurrentGun();
                    OnWeaponSelected(w);

                } else {
                    UI_sliderList.FinishSliding(false);
                }
            }
            if (sliderType == SlideMenuType.GrenadeSelect) {
                UI_GrenadeSelectItem item = UI_grenadeSelectController.GetSelectedItem();
                if (item.isCancelItem == false) {
                    OnWeaponSelected(item.weapon);
                } else {
                    OnClick();
                }
                UI_grenadeSelectController.SetActive(false);
            }
        }
        if (sliderType == SlideMenuType.WeaponSelect) {
            // Outside the release block this is the field, so the list gets the last in-drag
            // coefficient, not the release value computed above.
            UI_sliderList.slideCoeff = curSlideCoeff;
        }
        if (sliderType == SlideMenuType.GrenadeSelect) {
            UI_grenadeSelectController.slideCoeff = curSlideCoeff;
        }
    }
    #endregion
    private void Update() {
        if (curState == ButtonState.pointerFixed) {
            OnPointerFixed();
        }
        // This check runs after the pointerFixed step in the same frame, so a slide that just
        // started is updated immediately.
        if (curState == ButtonState.pointerDown) {
            OnPointerDown();
            // The labels fade at 1 / fadingTime per second. With fadingTime 0.25, a full fade
            // takes a quarter second.
            curAlpha -= 1f / fadingTime * Time.deltaTime;
        }
        if (curState == ButtonState.pointerNotFixed) {
            // Runs in the same frame as a release detected above, so the tracked finger id is
            // cleared at once.
            curTouchID = -1;
            
            curAlpha += 1f / fadingTime * Time.deltaTime;
        }
        if(sliderType == SlideMenuType.WeaponSelect) {
            // Clamped to 0-1 before use, which also turns the initial 255 into full opacity on the
            // first frame.
            curAlpha = Mathf.Clamp(curAlpha, 0f, 1f);
            Color col = wType.UI_cartrigeLeft.color;
            col.a = curAlpha;
            wType.UI_cartrigeLeft.color = col;
            wType.UI_cartrigeMagazine.color = col;
            wType.UI_div.color = col;
            // The arrows use 30% of the label opacity.
            col.a = curAlpha * 0.3f;
            wType.UI_arrows[1].color = col;
            wType.UI_arrows[0].color = col;
        }
    }

    public void OnButtonDown(PointerEventData pointerData) {
        // A new press is accepted only when idle.
        if (curState == ButtonState.pointerNotFixed) {
            curTouchID = pointerData.pointerId;
            touchFixedPos = pointerData.pressPosition;
            touchFixedTime = Time.time;
            curState = ButtonState.pointerFixed;
        }
        AppLogger.Log("down");
    }
    public void OnPointerExit(PointerEventData pointerData) {
       
        AppLogger.Log("poinyter EXIT    ###############");
    }
}

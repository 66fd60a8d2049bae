/*
 * Relays EventSystem press, release and exit events from this object to either a button controller
 * or a slider controller, depending on buttonType.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UI_ButtonTrigger : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler {

    public enum ButtonType { Button, Slider};
    public ButtonType buttonType;
    public UI_ButtonController buttonController;
    public UI_SliderController sliderController;
    private void Start() {
    }
    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData pointerData) {
        if(buttonType == ButtonType.Button) {
            buttonController.OnPointerDown(pointerData);
        } else {
            // Sliders get only press and exit. Their controller detects release by polling the
            // touch.
            sliderController.OnButtonDown(pointerData);
        }
        
    }

    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData pointerData)
    {
        if(buttonType == ButtonType.Button) {
            buttonController.OnPointerUp(pointerData);
        }
    }

    #endregion

    #region IPointerExitHandler implementation

    public void OnPointerExit(PointerEventData pointerData)
    {
        if (buttonType == ButtonType.Button) {
            buttonController.OnPointerExit(pointerData);
        } else {
            sliderController.OnPointerExit(pointerData);
        }
    }


    #endregion
    private void Update() {

    }
}

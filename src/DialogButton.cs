/*
 * Holds a dialog button's type and shows that type's text on the child Text label.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class DialogButton : MonoBehaviour {
    ButtonType buttonType;
    Text buttonText;

    void Awake()
    {
        buttonText = GetComponentInChildren<Text>();
    }

    public ButtonType ButtonType
    {
        get { return buttonType; }
        set
        {
            // Needs Awake to have found the label first.
            buttonText.text = value.Text;
            buttonType = value;
        }

    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tab of a group: selecting it, by a tap or in code, tells its implementations OnSelect and
/// those of the other tabs under the same parent OnUnselect.
/// </summary>
public class UI_Selectable : MonoBehaviour, IPointerClickHandler
{
    private List<IUI_Selectable> implementations = new List<IUI_Selectable>();

    public void AddImplementation(IUI_Selectable implementation)
    {
        implementations.Add(implementation);
    }

    public void OnSelect()
    {
        if (transform.parent != null) {
            foreach (UI_Selectable other in transform.parent.GetComponentsInChildren<UI_Selectable>()) {
                if (other != this && other.transform.parent == transform.parent) {
                    other.implementations.ForEach(i => i.OnUnselect());
                }
            }
        }
        implementations.ForEach(i => i.OnSelect());
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnSelect();
    }
}

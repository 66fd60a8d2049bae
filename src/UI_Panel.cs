/*
 * A window with no behavior of its own beyond the show, hide and lifetime handling of UI_Window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel : UI_Window 
{
    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }
}

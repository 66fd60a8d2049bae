/*
 * A per-frame text window. Each SetText call shows it and renews it for the current frame.
 * UI_Window.Update hides it on the first update with no call since the previous update, so callers
 * keep it visible by calling SetText every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TextPanel : UI_Window 
{
	public Text text1;
	public Text text2;
	public Text text3;
	public GameObject image;

    public override void Awake()
    {
    	base.Awake();
    }

    public void SetText(string text)
    {
        SetText(text, string.Empty, string.Empty);
    }

    public void SetText(string text1, string text2, string text3)
    {
        CleanText();
        Show();
        this.text1.text = text1;
        this.text2.text = text2;
        this.text3.text = text3;
    }

    public override void Show()
    {
        // Only the first call of a run goes through the window manager and the animation; later
        // calls just renew the frame mark.
        SetWindowmLifeType(WindowLifetime.PerFrame);
        if(!isActive)
        	base.Show();
    }

    public void SetIcon(Sprite icon)
    {
        image.gameObject.SetActive(true);
        image.GetComponent<Image>().sprite = icon;
    }

    private void CleanText()
    {
        text3.text = text2.text = text1.text = string.Empty;
    }

    public override void Hide()
    {
        CleanText();
        base.Hide();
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

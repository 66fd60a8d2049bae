/*
 * A three-second notice window with three text lines and an optional image, which SetImage turns
 * on. Hide turns the image off and resets all three lines to normal color and font style, so
 * changes callers make last only until the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_InfoPanel : UI_Window 
{
	public Text textInfo;
	public Image image;
	public Color colorCT;
	public Color colorTR;
	public Color colorNormal;

	public Text text1;
	public Text text2;
	public Text text3;

    private void Init()
    {
    	image.enabled = false;
    }

    public override void Awake()
    {
    	base.Awake();
    }

    public override void Start()
    {
    	base.Start();
    }

    public void SetImage(Sprite img)
    {
        image.enabled = true;
        image.sprite = img;
    }

    public override void Show()
    {
    	SetWindowLifetime(3f);
        
    	base.Show();
    }

    public override void Hide()
    {
        image.enabled = false;
    	text3.color = text2.color = text1.color = colorNormal;
    	text3.fontStyle = text2.fontStyle = text1.fontStyle = FontStyle.Normal;
    	base.Hide();
    }

    public override void Update()
    {
    	base.Update();
    }
}

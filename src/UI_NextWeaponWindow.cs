/*
 * Shows the change from one weapon to the next for three seconds. OnNextWeaponGot assigns the
 * animation controller to animatorCustom, looks up both icons by weapon number in PrefabContainer,
 * then shows the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_NextWeaponWindow : UI_Window 
{
	public RuntimeAnimatorController animController;
	public Image imgOldWeapon;
	public Image imgNextWeapon;
	public Animator animatorCustom;

    private void Init()
    {
    }

    public override void Awake()
    {
    	base.Awake();
    }

    public override void Start()
    {
    	base.Start();
    }

    public void OnNextWeaponGot(int oldWeaponNO, int newWeaponNO)
    {
        animatorCustom.runtimeAnimatorController = animController;
    	imgOldWeapon.sprite = PrefabContainer.instance.GetWeaponIcon(oldWeaponNO);
    	imgNextWeapon.sprite = PrefabContainer.instance.GetWeaponIcon(newWeaponNO);
    	Show();
    }

    public override void Show()
    {
    	SetWindowLifetime(3f);
    	base.Show();
    }

    public override void Hide()
    {
    	base.Hide();
    }

    public override void Update()
    {
    	base.Update();
    }
}

/*
 * One loadout slot showing an equipped weapon's icon and name. Initialize reads a weapon number
 * from GameController's settable player info, and it runs in Awake as well. SetWeapon then shows
 * that weapon and flashes the clickFader, or hides the whole slot when the number is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WeaponInventoryItem : MonoBehaviour
{
    public enum InventoryType
    {
        Primary,
        Secondary
    }
    public InventoryType type;
    public UIclickFader clickFader;

    public Image iconWeapon;
    public Text textWeapon_name;
    private Animator animator;

    void SetWeapon(int weaponNo)
    {
        // A weapon number of zero or less means the slot is empty.
        if (weaponNo <= 0)
        {
            gameObject.SetActive(false);
            return;
        }   
          
        gameObject.SetActive(true);


        PrefabContainer.WeaponContainer weapon = PrefabContainer.instance.GetWeaponItem(weaponNo);

        iconWeapon.sprite = weapon.imageIcon;
        textWeapon_name.text = weapon.name;
        clickFader.OnClick();
    }

    public void Initialize()
    {
        // A Primary slot shows weaponNo2, and a Secondary slot shows weaponNo1.
        if (type == InventoryType.Primary)
            SetWeapon(GameController.instance.playerInfoSettable.weaponNo2);

        if (type == InventoryType.Secondary)
            SetWeapon(GameController.instance.playerInfoSettable.weaponNo1);
    }

    void Awake()
    {
        animator = GetComponent<Animator>();
        Initialize();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}

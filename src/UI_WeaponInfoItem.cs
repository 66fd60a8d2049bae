/*
 * Fills an info panel for one weapon: its name, its icon (replaced by the current skin's image
 * when one is equipped), the icon of its required rank, and the lock image. Initialize runs in
 * Awake and again on every onInitialize raised by UI_WeaponBuy, so the panel follows changes to
 * skins and unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WeaponInfoItem : MonoBehaviour
{
    public WeaponData.Name weapon;
    public Text textName;
    public Image imgWeapon;
    public Text textDamage;
    public Text textAccurancy;
    public Text textFireRate;
    public Text textCapacity;
    public Text textBulletSpeed;

    public Image barDamage;
    public Image barAccurancy;
    public Image barFireRate;

    public Image imageLocked;

    public GameObject rankPlaceholder;
    private GameObject rankIconGO;

    void Awake()
    {
        Initialize();
        UI_WeaponBuy.instance.onInitialize += Initialize;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void SetActive(bool isEnabled)
    {
        gameObject.SetActive(isEnabled);
    }

    public void Initialize()
    {
        PrefabContainer.WeaponContainer weaponContainer = PrefabContainer.instance.GetWeaponItem(
            WeaponData.GetWeaponNo(weapon));

        textName.text = weaponContainer.name;
        int skinWeaponNO = ManagerInventory.Instance.GetCurrentWeaponSkinNO(WeaponData.GetWeaponNo(weapon));
        imgWeapon.sprite = weaponContainer.imageIconColored;
        // A skin number of -1 is treated as no skin, which keeps the default coloured icon.
        if (skinWeaponNO != -1)
        {
            imgWeapon.sprite = PrefabContainer.instance.GetInventoryData(skinWeaponNO).image;
        }

        int rankNo = ManagerProfile.instance.GetWeaponRankInfo(weapon).rankRequired;
        Rank rank = ManagerProfile.instance.GetRankByNo(rankNo);
        if (rank != null)
        {
            // The previous rank icon is destroyed before a new one is attached, so repeated
            // Initialize calls do not stack icons in rankPlaceholder. When no rank is found, the
            // old icon stays in place.
            if (rankIconGO != null)
                Destroy(rankIconGO);
            rankIconGO = Rank.GetRankIconAttached(rankPlaceholder, rank);
        }



        imageLocked.enabled = !ManagerProfile.instance.GetWeaponRankInfo(weapon).isOpen;
    }

    // Update is called once per frame
    void Update()
    {

    }
}

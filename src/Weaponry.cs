/*
 * Base for weapons held by a player. SetPlayer must be called before the weapon uses its player,
 * as it caches the control, mecanim and input modules. SetAsDefault and SetAsSecondary show or
 * hide the weapon and set isActive together. The remaining virtuals are empty hooks for animation
 * events and network sync.
 */
using UnityEngine;
using PlayerControl;

/// <summary>
/// Used for all weapons inherit this class.
/// </summary>
public class Weaponry : MonoBehaviour
{
    public WeaponInfo weaponInfo;

    [HideInInspector]
    public WeaponOffset.OffsetInfo offsetInfo;

    [HideInInspector]
    public bool isActive;

    protected ControlModule playerControl;
    protected MecanimModule playerMecanim;
    protected InputModule playerInput;

    public virtual void Awake()
    {
        // Requires a WeaponOffset component on the same object.
        offsetInfo = GetComponent<WeaponOffset>().offsetInfo;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void SetPlayer(ControlModule player)
    {
        print("setPlayer");
        playerControl = player;
        playerMecanim = player.mecanimModule;
        playerInput = player.inputModule;
    }

    public virtual void SetAsDefault()
    {
        gameObject.SetActive(true);
        isActive = true;
    }

    public virtual void SetAsSecondary()
    {
        gameObject.SetActive(false);
        isActive = false;
    }

    public virtual void ReloadPoint(string action)
    {
    }

    public virtual void SwitchPoint(string action)
    {

    }

    public virtual void OnNetworkDataRecived(WeaponNetworkInfo wInfo)
    {

    }

    public virtual void OnNetworkDataSend(ref WeaponNetworkInfo wInfo)
    {

    }
}

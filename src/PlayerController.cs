using UnityEngine;

/// <summary>
/// The player character: its inputs for this frame, its gun, health and armor, its camera, and
/// the flag it may carry.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// What the controls ask of the player this frame.
    /// </summary>
    public class Inputs
    {
        public bool isFiring;
        public bool isCrouching;
        public bool isAiming;
        public bool isReloading;
        public bool isSwitchWeapon;
        public bool isGrenadeCancel;
        public Weapon selectedGun;
        public Weapon selectedGrenade;
    }

    /// <summary>
    /// A layer weight moving from prevVaule to targetVaule over duration along transitionCurve.
    /// </summary>
    [System.Serializable]
    public class AimSBehaviour
    {
        public float prevVaule;
        public float curWeight;
        public float targetVaule;
        public float duration;
        public float timeStarted;
        public AnimationCurve transitionCurve = new AnimationCurve();
    }

    public enum FallType
    {
        BulletHit,
        Explosion
    }

    public Inputs inputs = new Inputs();
    public AimSBehaviour behaviour = new AimSBehaviour();
    public PlayerInfo playerInfo = new PlayerInfo();
    public Gun gun;
    public int armor;
    public bool isNetworkControlled;
    public bool isNetworkMode = true;
    public bool canTakeFlag = true;
    public CameraController camController;
    public InputTouchScreen inputTouchScreen;

    private FlagController flag;
    private NetworkData_Player networkData = new NetworkData_Player();

    public void SetWeapon(int weaponNo)
    {
        inputs.selectedGun = new Weapon();
        inputs.selectedGun.weaponNO = weaponNo;
    }

    public void TakeFlag(FlagController flagController)
    {
        flag = flagController;
    }

    public void ReleaseFlag()
    {
        flag = null;
    }

    public void OnInjure(BonesController bone)
    {
    }

    public NetworkData_Player GetNetworkData()
    {
        return networkData;
    }

    public void SetNetworkData(NetworkData_Player cur, NetworkData_Player prev)
    {
        networkData = cur;
    }
}

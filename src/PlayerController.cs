using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player character: its inputs for this frame, its gun, health and armor, its camera, and
/// the flag it may carry. The local player acts on its inputs every frame.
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
    /// <summary>
    /// The head: the camera follows it, the guns are held by it and it pitches to aim.
    /// </summary>
    public Transform head;
    public float moveSpeed = 4f;
    public float touchTurnCoeff = 0.2f;
    public float shotDistance = 500f;

    private FlagController flag;
    private NetworkData_Player networkData = new NetworkData_Player();
    private List<Weapon> guns = new List<Weapon>();
    private List<Weapon> grenades = new List<Weapon>();
    /// <summary>
    /// The grenade in hand, its Grenade taken from ControllerBehaviourGrenade.
    /// </summary>
    private Weapon grenade;
    private float pitch;
    private bool isScoped;
    /// <summary>
    /// Till then after a spawn hits do no damage: the spawn protection's lock time.
    /// </summary>
    private float untouchableUntil;

    /// <summary>
    /// Equips the gun of that number, taken from the PrefabContainer the first time, and shows it
    /// in the controls of the local player.
    /// </summary>
    public void SetWeapon(int weaponNo)
    {
        Weapon weapon = guns.Find(w => w.weaponNO == weaponNo);
        if (weapon == null) {
            PrefabContainer.WeaponContainer item = PrefabContainer.instance.GetWeaponItem(weaponNo);
            weapon = new Weapon();
            weapon.weaponNO = weaponNo;
            weapon.gunController = Instantiate(item.prefab, head).GetComponent<Gun>();
            weapon.gunController.SetData(item);
            weapon.weaponType = weapon.gunController.weaponType;
            guns.Add(weapon);
        }
        if (gun != null) {
            gun.gameObject.SetActive(false);
        }
        gun = weapon.gunController;
        gun.gameObject.SetActive(true);
        if (isNetworkControlled) return;
        if (ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Desktop) {
            UI_ControlsPanelPC.instance.SetWeapon(weapon);
        }
        UI_Controls.instance.UpdateGunList(guns, weaponNo);
    }

    /// <summary>
    /// Back in the match at full health and armor, untouchable for the match's lock time, its guns
    /// loaded anew and a grenade of each kind of the catalogue in stock, shown in the controls.
    /// </summary>
    public void Enable()
    {
        playerInfo.hp = 100;
        armor = 100;
        untouchableUntil = Time.time + GameController.instance.curMatchParam.timeLockPlayer;
        foreach (Weapon w in guns) w.gunController.SetData(PrefabContainer.instance.GetWeaponItem(w.weaponNO));
        playerInfo.isPlaying = true;
        gameObject.SetActive(true);
        grenades = PrefabContainer.instance.weapons.FindAll(w => w.weaponData.weaponType == WeaponController.WeaponPosition.Grenade)
            .ConvertAll(w => new Weapon { type = Weapon.Type.Grenade, grenadeType = w.prefab.GetComponent<Grenade>().grenadeType, weaponNO = w.weaponNO, quant = 1 });
        if (ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Desktop) {
            foreach (Weapon g in grenades) UI_ControlsPanelPC.instance.SetWeapon(g);
        }
        UI_Controls.instance.UpdateGrenadeList(grenades, 0, false);
    }

    /// <summary>
    /// Out of the match until enabled again; a flag it carries drops where it is.
    /// </summary>
    public void Disable()
    {
        if (flag != null) flag.OnPlayerDropped(this, false);
        playerInfo.isPlaying = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The flag goes with the player until released.
    /// </summary>
    public void TakeFlag(FlagController flagController)
    {
        flag = flagController;
    }

    public void ReleaseFlag()
    {
        flag = null;
    }

    /// <summary>
    /// A hit on one of the bones, unless untouchable: health and armor go down by the hit's damage, not below zero;
    /// the local player's HUD shows the side it came from. The player's owner tells every client
    /// of its death.
    /// </summary>
    public void OnInjure(BonesController bone)
    {
        if (Time.time < untouchableUntil) return;
        bool wasAlive = playerInfo.hp > 0;
        playerInfo.hp = Mathf.Max(0, playerInfo.hp - (int)bone.hp_damage);
        armor = Mathf.Max(0, armor - (int)bone.armor_damage);
        if (!isNetworkControlled) {
            ApplicationController.UI_playMenu.UI_indicators.SetDamage(bone.hitDir, transform.forward);
            ApplicationController.UI_playMenu.GetComponent<PlayMenu>().Damage(bone.hitDir, transform.forward);
        }
        if (wasAlive && playerInfo.hp == 0 && GetComponent<PhotonView>().isMine) {
            GameController.instance.gChannel.SendKill(bone.killerID, playerInfo.playerID, bone.weaponNo, bone.weaponSkinNO, bone.boneType == BonesController.BoneType.HeadNeck);
        }
    }

    /// <summary>
    /// The local player's state for the other clients: health, armor, where it is and looks, its
    /// gun, crouch and speed, the ping, and the shots fired since the last send; another client's
    /// player's as last received.
    /// </summary>
    public NetworkData_Player GetNetworkData()
    {
        if (isNetworkControlled) return networkData;
        networkData.hp = playerInfo.hp;
        networkData.armor = armor;
        networkData.sendTime = Time.time;
        networkData.playerPos = transform.position;
        networkData.playerRot = transform.rotation;
        networkData.cameraEulerAngles = head.localEulerAngles;
        networkData.selectedWeaponNo = gun.weaponInfo.weaponNO;
        networkData.isMaster = PhotonNetwork.isMasterClient;
        networkData.ping = PhotonNetwork.GetPing();
        return networkData;
    }

    /// <summary>
    /// Another client's player as it sent itself: health, armor, place and look, the gun it holds and
    /// its crouch; its shots since the last packet are fired here from its head.
    /// </summary>
    public void SetNetworkData(NetworkData_Player cur, NetworkData_Player prev)
    {
        networkData = cur;
        playerInfo.hp = cur.hp;
        armor = cur.armor;
        transform.position = cur.playerPos;
        transform.rotation = cur.playerRot;
        head.localEulerAngles = cur.cameraEulerAngles;
        if (gun == null || cur.selectedWeaponNo != gun.weaponInfo.weaponNO) SetWeapon(cur.selectedWeaponNo);
        inputs.isCrouching = cur.isCrouching;
        foreach (NetworkData_Player.ShotInfo shot in cur.shotQueue) Fire(head.position, shot.direction, shot.weaponNo, PrefabContainer.instance.GetWeaponItem(shot.weaponNo).weaponData.damage, false);
    }

    /// <summary>
    /// The controls fill the inputs; the desktop keys and the mouse count as well: the left button
    /// fires (or throws the grenade in hand), the right one aims, R reloads, left Ctrl crouches. A
    /// grenade picked is taken in hand, one at a time, and the grenade cancel puts it back.
    /// </summary>
    void Update()
    {
        if (flag != null) flag.transform.position = transform.position + Vector3.up;
        if (isNetworkControlled) return;
        if (inputs.selectedGun != null) {
            if (inputs.selectedGun.weaponNO != gun.weaponInfo.weaponNO) SetWeapon(inputs.selectedGun.weaponNO);
            inputs.selectedGun = null;
        }
        if (inputs.isReloading || Input.GetKeyDown("r")) {
            gun.Reload();
            GetComponent<Animator>().SetTrigger("Reload");
        }
        // The reload layer's weight, blended as the animator's reload and aim states set it off.
        behaviour.curWeight = Mathf.Lerp(behaviour.prevVaule, behaviour.targetVaule, behaviour.transitionCurve.Evaluate((Time.time - behaviour.timeStarted) / behaviour.duration));
        if (inputs.isGrenadeCancel && grenade != null) {
            ControllerBehaviourGrenade.instance.Cancel(grenade.grenadeController.grenadeInfo.ID);
            grenade = null;
            UI_Controls.instance.UpdateGrenadeList(grenades, 0, true);
        }
        if (inputs.selectedGrenade != null) {
            if (grenade == null) {
                grenade = inputs.selectedGrenade;
                grenade.grenadeController = ControllerBehaviourGrenade.instance.Take(grenade.weaponNO, this);
                UI_Controls.instance.UpdateGrenadeList(grenades, -1, true);
            }
            inputs.selectedGrenade = null;
        }
        bool isFiring = inputs.isFiring || Input.GetMouseButton(0);
        if (grenade != null && isFiring) {
            grenade.grenadeController.Throw(head);
            grenade.quant--;
            grenade = null;
            UI_Controls.instance.UpdateGrenadeList(grenades, 0, false);
        } else if (isFiring && gun.Shoot()) {
            Shoot();
        }
        inputs.isFiring = false;
        bool isAiming = inputs.isAiming || Input.GetMouseButton(1);
        gun.Aim(isAiming);
        // A sniper rifle aims through its scope.
        bool scoped = isAiming && gun.weaponInfo.weaponNO == WeaponData.GetWeaponNo(WeaponData.Name.SniperRifle);
        if (scoped != isScoped) {
            isScoped = scoped;
            UI_AimController aim = ApplicationController.UI_playMenu.UI_aim;
            aim.SetSightMode(scoped ? UI_AimController.SightMode.Sniper : UI_AimController.SightMode.Default);
            aim.SetSightActive_sniper(scoped);
        }

        bool isCrouching = inputs.isCrouching || Input.GetKey(KeyCode.LeftControl);
        Vector2 move = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        Vector2 turn = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        if (inputTouchScreen != null) {
            move += inputTouchScreen.stick;
            turn += inputTouchScreen.delta * touchTurnCoeff;
        }
        networkData.isCrouching = isCrouching;
        float speed = moveSpeed * (isCrouching ? 0.5f : 1f);
        networkData.speed = move.magnitude * speed;
        transform.Translate(new Vector3(move.x, 0f, move.y) * speed * Time.deltaTime);
        transform.Rotate(new Vector3(0f, turn.x * GameOptions.sensivity, 0f));
        pitch = Mathf.Clamp(pitch - turn.y * GameOptions.sensivity, -80f, 80f);
        head.localRotation = Quaternion.Euler(pitch, 0f, 0f);
    }

    /// <summary>
    /// A shot along the camera, sent with the next packet. In the shooting range a shot spends a
    /// cartridge of the profile (none left: no shot).
    /// </summary>
    void Shoot()
    {
        if (ApplicationController.Instance.gameMode == ApplicationController.GameMode.SHR) {
            if (SHRManager.Instance.cartrigeCount == 0) return;
            SHRManager.Instance.OnShoot();
        }
        Transform cam = camController.transform;
        networkData.shotQueue.Enqueue(new NetworkData_Player.ShotInfo { direction = cam.forward, time = PhotonNetwork.time, weaponNo = gun.weaponInfo.weaponNO });
        Fire(cam.position, cam.forward, gun.weaponInfo.weaponNO, gun.damage, true);
    }

    /// <summary>
    /// A shot's ray: a bone of another player it meets takes the weapon's damage and bleeds, another
    /// surface shows the bullet's impact, as the local player's or another's. In the shooting range
    /// the ray hits a target or, past the targets, the trigger of a line.
    /// </summary>
    void Fire(Vector3 origin, Vector3 direction, int weaponNo, float damage, bool isMain)
    {
        RaycastHit hit;
        if (CameraController.PhysRaycast(origin, direction, shotDistance, out hit, new string[0], new string[0], false, false)) {
            BonesController bone = hit.collider.GetComponent<BonesController>();
            if (bone != null && bone.parent != this) {
                bone.OnBulletHit(new BulletHitData(), playerInfo.playerID, direction, damage, damage, damage, 0f, weaponNo, -1);
                BloodSplatterController.instance.effect(hit.point, hit.normal, direction, hit.collider);
            } else if (BulletEffectsController.instance != null) {
                // The impact by the surface's material; the shooting range has no effects.
                BulletEffectsController.instance.effect(hit.point, hit.normal, hit.collider, isMain);
                GetComponent<GunHit>().Hit(hit);
            }
            SHRTarget target = hit.collider.GetComponent<SHRTarget>();
            if (target != null) target.OnHit(hit.point);
            SHRTrigger trigger = hit.collider.GetComponent<SHRTrigger>();
            if (trigger != null) trigger.OnHit();
        }
    }
}

/*
 * Snapshot of one player's networked state: pose, animation blend values, aim and camera angles,
 * weapon, health, armor and pending shots. PersonNetworkController fills it from the stream and
 * copies it with Clone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkData_Player
{
    /// <summary>
    /// One fired shot; only direction, time and weaponNo are carried over the stream.
    /// </summary>
    public class ShotInfo {
        public Vector3 direction = Vector3.zero;
        public double time;
        public int weaponNo = -1;
        public int shotGroup = -1;
        public bool isCont;
    }
    public float sendTime;
    public Vector3 playerPos = Vector3.zero;
    public Quaternion playerRot;

    public float animHorizontal;
    public float animVertical;
    public float animHorAimAngle;
    public float animVerAimAngle;
    public float animIdleRotateAngle;
    public bool isNewPackage;

    public Vector3 cameraEulerAngles;
    public Vector3 aimAngles = Vector3.zero;
    public Vector3 cameraAngles = Vector3.zero;

	public float speed;
	public int shotCount;

	public Queue<Vector3> shotsQueue;
	public int selectedWeaponNo = -1;
    public int selectedWeaponSkinNo = -1;
    public bool isContFiring;
	public float magnitude;

    public Queue<ShotInfo> shotQueue;
    public int ping;
    public int hp;
    public int armor;
    public bool isMaster;
    public bool isCrouching;
    public int curUpperBodyAction = -1;
    /// <summary>
    /// Creates both queues so Count and Dequeue work on a fresh instance.
    /// </summary>
    public NetworkData_Player()
    {
		shotsQueue = new Queue<Vector3>();
        shotQueue = new Queue<ShotInfo>();
        playerPos = Vector3.zero;
        playerRot = Quaternion.identity;
        sendTime = 0;
        speed = 0f;
        animHorizontal = 0f;
        animVertical = 0f;
        animHorAimAngle = 0f;
        animVerAimAngle = 0f;
        animIdleRotateAngle = 0f;
        isNewPackage = false;
    }
    /// <summary>
    /// Copies pose, send time and the five animation values and gives the copy its own queues with
    /// the same items; other fields keep their defaults and isNewPackage starts false.
    /// </summary>
    public NetworkData_Player(NetworkData_Player data)
    {
        this.playerPos = data.playerPos;
        this.playerRot = data.playerRot;
        this.sendTime = data.sendTime;
        this.animHorizontal = data.animHorizontal;
        this.animVertical = data.animVertical;
        this.animHorAimAngle = data.animHorAimAngle;
        this.animVerAimAngle = data.animVerAimAngle;
        this.animIdleRotateAngle = data.animIdleRotateAngle;
        this.isNewPackage = false;
        this.shotsQueue = new Queue<Vector3>(data.shotsQueue);
        this.shotQueue = new Queue<ShotInfo>(data.shotQueue);
    }

    /// <summary>
    /// MemberwiseClone is shallow: the clone shares both queue objects, so replacing a queue on one
    /// leaves the other alone but changing its contents does not.
    /// </summary>
    public NetworkData_Player Clone()
    {
        return (NetworkData_Player)this.MemberwiseClone();
    }
}

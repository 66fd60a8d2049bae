using UnityEngine;

/// <summary>
/// A grenade in the player's hand or in flight. It takes the state of its GrenadeInfo: held, it
/// waits in the hand; thrown, it flies from where it left the hand and stops where it meets
/// something; cancelled or exploded, it is gone. The thrower's grenade explodes after its fuse,
/// and another client's copy when it hears of it; an HE grenade hurts the players it reaches
/// within its radius. The thrower's grenade reports its throw and explosion, which go to the
/// other clients.
/// </summary>
public class Grenade : MonoBehaviour
{
    public enum GrenadeType
    {
        HE,
        Flash,
        Smoke
    }

    public GrenadeType grenadeType;
    /// <summary>
    /// Seconds from the throw to the explosion, its reach, the health it takes, the throw's speed.
    /// </summary>
    public float fuseTime = 2f;
    public float radius = 5f;
    public float damage = 100f;
    public float throwSpeed = 10f;

    [HideInInspector]
    public GrenadeInfo grenadeInfo;
    [HideInInspector]
    public bool isNetworkControlled;
    [HideInInspector]
    public PlayerController pController;
    [HideInInspector]
    public int weaponNO;

    private Vector3 velocity;
    private float timeThrown;

    public GrenadeInfo GetInfo()
    {
        return grenadeInfo;
    }

    public void SetInfo(GrenadeInfo info)
    {
        grenadeInfo = info;
        weaponNO = info.weaponNo;
        if (info.state == 2) {
            transform.position = info.position;
            velocity = info.velocity;
            timeThrown = Time.time;
            if (!isNetworkControlled) ControllerBehaviourGrenade.instance.Thrown(this);
        } else if (info.state == 3 || info.state == 4) {
            if (info.state == 4) {
                transform.position = info.position;
                Explode();
                if (!isNetworkControlled) ControllerBehaviourGrenade.instance.Exploded(this);
            }
            ControllerBehaviourGrenade.instance.Remove(this);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Leaves the hand in front of the head, along its look.
    /// </summary>
    public void Throw(Transform head)
    {
        grenadeInfo.state = 2;
        grenadeInfo.position = head.position + head.forward * 0.5f;
        grenadeInfo.velocity = head.forward * throwSpeed;
        SetInfo(grenadeInfo);
    }

    /// <summary>
    /// An HE grenade hurts each player whose body it reaches within its radius.
    /// </summary>
    void Explode()
    {
        if (grenadeType != GrenadeType.HE) return;
        foreach (PlayerController player in FindObjectsOfType<PlayerController>()) {
            Vector3 dir = player.transform.position + Vector3.up - transform.position;
            RaycastHit hit;
            if (Physics.Raycast(transform.position, dir, out hit, radius)) {
                BonesController bone = hit.collider.GetComponent<BonesController>();
                if (bone != null) bone.OnBulletHit(new BulletHitData(), grenadeInfo.playerHostID, dir, damage, damage, damage, 0f, weaponNO, -1);
            }
        }
    }

    /// <summary>
    /// In flight it falls, and rests just off what it meets; the thrower's explodes after its fuse.
    /// </summary>
    void Update()
    {
        if (grenadeInfo == null || grenadeInfo.state != 2) return;
        Vector3 step = velocity * Time.deltaTime;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, step, out hit, step.magnitude)) {
            transform.position = hit.point + hit.normal * 0.1f;
            velocity = Vector3.zero;
        } else if (velocity != Vector3.zero) {
            transform.position += step;
            velocity += Vector3.down * 9.81f * Time.deltaTime;
        }
        if (!isNetworkControlled && Time.time - timeThrown >= fuseTime) {
            grenadeInfo.state = 4;
            grenadeInfo.position = transform.position;
            SetInfo(grenadeInfo);
        }
    }
}

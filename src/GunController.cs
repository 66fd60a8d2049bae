/*
 * Drives a player's gun. While the weapon is active on the local player, it reads reload and fire
 * input each frame, rate-limits firing, triggers the shooting and reloading animations through the
 * player's mecanim module, and plays the shot clip. Shot sounds rotate through a pool of
 * AudioSources, so a new shot doesn't restart a source that is still playing. Animation event
 * callbacks arriving through SwitchPoint and ReloadPoint are forwarded to a WeaponAnimatorEvents
 * component on the same object.
 */
using UnityEngine;
using PlayerControl;

public class GunController : Weaponry
{
    
    public bool isIKActive;
    private Animator animator;
    public Animator gunAnimator;
    private WeaponAnimatorEvents animatorEvents;

    [System.Serializable]
    public class AudioData
    {
        public AudioSource[] audioSources;
        public AudioClip shootClip;
    }

    [Header("Audio Data")]
    [Space(30)]
    public AudioData audioData;

    [System.Serializable]
    public class ShootData
    {
        public float fireRate = 0;
        [HideInInspector]
        public float timeFired;
        public AnimationCurve shootCurve;

        [HideInInspector]
        public double lastFiredTime = 0.0f;
        //given as seconds

        [HideInInspector]
        public int shotNO;
    }

    [Header("Shoot Data")]
    [Space(30)]
    public ShootData shootData;

    [Header("Sub Objects")]
    [Space(30)]
    [HideInInspector]
    public MagazineController magazineController;
    public GameObject magazinePrefab;
    public Transform leftHand;

    public GameObject ak47;
    public GameObject deagle;

    private int shootNum;

    public Transform targetPos;

    void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        animatorEvents = GetComponent<WeaponAnimatorEvents>();
    }

    // Use this for initialization
    void Start()
    {

    }

    void Fire()
    {
        // Rate limit: with fireRate 0.1 and the last shot at 2.00 s, a call at 2.05 s returns
        // without firing, and one at 2.10 s fires.
        var deltaTime = Time.time - shootData.timeFired;

        if (deltaTime < shootData.fireRate)
        {
            return;
        }

        shootData.timeFired = Time.time;

        playerMecanim.SetShooting();

        // Wraps the index into the pool before it is used, so the increment below can grow freely;
        // with 3 sources the shots use 0, 1, 2, 0 and so on.
        shootData.shotNO %= audioData.audioSources.Length;

        double time = AudioSettings.dspTime;

        // Advances a schedule on the DSP clock by one interval; because it starts at 0, the first
        // shot falls behind the clock and is reset to one second ahead.
        shootData.lastFiredTime += shootData.fireRate;

        // Wrap around for first shot in-game
        if (shootData.lastFiredTime < time)
        {
            shootData.lastFiredTime = time + 1;
        }

        audioData.audioSources[shootData.shotNO].clip = audioData.shootClip;
        audioData.audioSources[shootData.shotNO].Play();

        // Increment count
        shootData.shotNO++;

        shootNum++;
    }

    void InputTrace()
    {
        var input = playerControl.inputModule.input;

        if (input.isToReload)
        {
            playerControl.mecanimModule.SetReloading();
        }


        if (input.isToFire)
        {
            Fire();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive && playerControl.isLocal)
            InputTrace();
    }

    public override void SwitchPoint(string action)
    {
        animatorEvents.SwitchPoint(action);
    }

    public override void ReloadPoint(string action)
    {
        animatorEvents.ReloadPoint(action);
    }

    //Crime Fighter IK chnages
    void OnAnimatorIK(int layer)
    {
        // Weight 1 pulls the left hand fully to targetPos on each IK pass, and weight 0 hands
        // control back to the animation.
        if (isIKActive)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
            animator.SetIKPosition(AvatarIKGoal.LeftHand, targetPos.position);
        }
        else
        {
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
        }
    }
}

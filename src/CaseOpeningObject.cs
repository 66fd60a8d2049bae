/*
 * Stages a case-opening showcase for an armory item. Awake caches the long case's animator and
 * both animator controllers, then registers with ArmoryController. SetInventory lights the
 * projector that matches the item and picks the short or long case. SimulateAction resets the
 * animators and enters Simulating, where Update starts the case and camera animations once each
 * after their delays. caseAnimator starts on the long case, so SetInventory must run first for a
 * short weapon to animate its own case.
 */
using UnityEngine;
using System.Collections.Generic;
public class CaseOpeningObject : MonoBehaviour
{
    public enum InventoryType
    {
        mask,
        Weaponlong,
        WeaponShort,
        NotStated
    }
    public enum State
    {
        Simulating,
        NotStated,
    }

    public GameObject armoryObj;
    public GameObject camera;
    public Animator longCaseAnimator;
    public Animator shortCaseAnimator;
    /// <summary>
    /// Pairs a projector object with a weapon number; SetInventory turns it on when that number
    /// equals the item's store weaponNO.
    /// </summary>
    [System.Serializable]
    public class WeaponProjector
    {
        public GameObject projectorGO;
        public int weaponNO;
    }
    public CaseObjectControl longCase;
    public CaseObjectControl shortCase;

    [HideInInspector]
    private Animator caseAnimator;
    public Animator cameraAnimator;
    [HideInInspector]
    public State state = State.NotStated;

    RuntimeAnimatorController caseAnimatorController;
    RuntimeAnimatorController cameraAnimatorController;

    public float caseOpenStartTime;
    public float cameraMotionStartTime;
    private float startTime;
    private bool isCameraMoving;
    public bool isCaseOpened;
  
    private bool isToSimulate;

    public List<WeaponProjector> weaponProjectors;
    void Awake()
    {
        print("armory loaded");
        caseAnimator = longCaseAnimator;
        caseAnimatorController = caseAnimator.runtimeAnimatorController;
        cameraAnimatorController = cameraAnimator.runtimeAnimatorController;
        ArmoryController.Instance.InitCaseOpener(this);
    }
    void Start()
    {

    }
    public void SetInventory(IArmoryPresentable inventory)
    {
        // Every projector goes off first, so only the ones matching the new item end up lit, and
        // that can be several if they share a weaponNO.
        foreach (var projector in weaponProjectors)
        {
            projector.projectorGO.SetActive(false);
        }
        InventoryStoreData storeData = PrefabContainer.instance.GetInventoryData(inventory.GetInventoryNO());

        foreach (var projector in weaponProjectors)
        {
            if (projector.weaponNO == storeData.weaponNO)
            {
                projector.projectorGO.SetActive(true);
            }
        }

        // Mask and NotStated items match neither branch, so caseAnimator and both cases stay as an
        // earlier call left them.
        if (inventory.GetType() == InventoryType.WeaponShort)
        {
            longCase.Hide();
            shortCase.SetWeapon(inventory);
            caseAnimator = shortCaseAnimator;
        }
        if (inventory.GetType() == InventoryType.Weaponlong)
        {
            shortCase.Hide();
            longCase.SetWeapon(inventory);
            caseAnimator = longCaseAnimator;
        }
       
    }
    public void SimulateAction()
    {
        // Clearing and reassigning the controller resets the animator to its entry state, so every
        // run replays from the start.
        cameraAnimator.runtimeAnimatorController = null;
        cameraAnimator.runtimeAnimatorController = cameraAnimatorController;
        cameraAnimator.enabled = true;
        caseAnimator.runtimeAnimatorController = null;
        caseAnimator.runtimeAnimatorController = caseAnimatorController;

        startTime = Time.time;
        // Clearing both flags lets Simulating start each animation once more.
        isCaseOpened = isCameraMoving = false;
        state = State.Simulating;
        cameraAnimator.SetBool("ToStart", true);
    }
    public void StopSimulating()
    {
        longCase.Hide();
        shortCase.Hide();
    }

    /// <summary>
    /// Both delays count from SimulateAction and use a strict greater-than. For example, with
    /// caseOpenStartTime 1 and cameraMotionStartTime 0.5, the camera animator is enabled after
    /// about half a second and the case opens after about one second.
    /// </summary>
    void Simulating()
    {
        if (!isCaseOpened)
        {
            float t = Time.time - startTime;
            if (t > caseOpenStartTime)
            {
                isCaseOpened = true;
                caseAnimator.enabled = true;
                caseAnimator.SetBool("ToStart", true);
            }
        }
        if (!isCameraMoving)
        {
            float t = Time.time - startTime;
            if (t > cameraMotionStartTime)
            {
                isCameraMoving = true;
                cameraAnimator.enabled = true;
            }
        }
    }
    void Update()
    {
        switch (state)
        {
            case State.Simulating: Simulating(); break;
            default: break;
        }
    }
}

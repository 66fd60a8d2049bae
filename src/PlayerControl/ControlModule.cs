/*
 * Acts as the hub that links a player's modules. In Awake it collects InputModule, AimModule,
 * InventoryModule and MovementModule from its own GameObject and BPHModule from character_GO. It
 * also creates a MecanimModule on character_GO and gives it a back reference. In Start, a
 * non-local player has both cameras switched off.
 */
using UnityEngine;

namespace PlayerControl
{
    public class ControlModule : PlayerModule
    {
        [HideInInspector]
        public InputModule inputModule;

        [HideInInspector]
        public AimModule aimModule;

        [HideInInspector]
        public InventoryModule inventoryModule;

        [HideInInspector]
        public MecanimModule mecanimModule;

        [HideInInspector]
        public MovementModule movementModule;

        [HideInInspector]
        public BPHModule bphModule;

        public bool isLocal;
        public bool isNetworkMode;
        public bool isTPSMode;

        public GameObject cameraDefault;
        public GameObject FPSCamera;
        public GameObject character_GO;

        // Use this for initialization
        void Awake()
        {
            inputModule = GetComponent<InputModule>();
            aimModule = GetComponent<AimModule>();
            inventoryModule = GetComponent<InventoryModule>();
            movementModule = GetComponent<MovementModule>();
            // character_GO must be assigned in the inspector before Awake runs, or both lines that
            // use it throw.
            bphModule = character_GO.GetComponent<BPHModule>();

            // The MecanimModule is added at runtime, so its controlModule link has to be set here.
            // Its own Start later reads controlModule.inventoryModule.
            mecanimModule = character_GO.AddComponent<MecanimModule>();
            mecanimModule.controlModule = this;
        }

        void Start()
        {
            // Start runs after every Awake, so isLocal is read here once the inspector values are
            // loaded.
            if (!isLocal)
            {
                cameraDefault.SetActive(false);
                FPSCamera.SetActive(false);
            }
        }
	
        // Update is called once per frame
        void Update()
        {

        }
    }
}

/*
 * Polls the keyboard and mouse once per frame in Update through InputTrace. The results go into
 * one Inputs object that other modules read; InventoryModule, for example, reads switchToWeapon.
 * Flags taken from GetKeyDown are true only on the frame the key goes down. Values taken from
 * GetKey, GetMouseButton and GetAxis hold for as long as the control is held.
 */
using UnityEngine;

namespace PlayerControl
{
    public class InputModule : PlayerModule
    {
        public class Inputs
        {
            public float horizontal = 0;
            public float vertical = 0;
            public bool isCrouching = false;
            public bool isToReload = false;
            public bool isToAim = false;
            public bool isToFire = false;
            public bool isToJump = false;

            /// <summary>
            /// -1 means no switch was asked for. 0 to 4 are slot indices that map to keys "1" to
            /// "5".
            /// </summary>
            public int switchToWeapon = -1;

            public void ResetValues()
            {
                horizontal = 0;
                vertical = 0;
                isCrouching = false;
                isToReload = false;
                switchToWeapon = -1;
                isToAim = false;
                isToFire = false;
                isToJump = false;
            }
        }

        /// <summary>
        /// It is ORed into isCrouching, so while it is true the player counts as crouching whether
        /// or not LeftControl is held.
        /// </summary>
        public bool isForceCrouch;

        [HideInInspector]
        public Inputs input;

        [HideInInspector]
        public ControlModule controlModule;

        // Use this for initialization
        void Awake()
        {
            controlModule = GetComponent<ControlModule>();
            // One Inputs instance is made here and then overwritten in place each frame.
            input = new Inputs();
        }

        void Start()
        {

        }

        public void InputTrace()
        {
            // #weapon switching
            input.switchToWeapon = -1;
            // Each line keeps the earlier value unless its key went down, so the last matching key
            // wins: pressing "2" and "4" in the same frame gives 3.
            input.switchToWeapon = (Input.GetKeyDown("1")) ? 0 : input.switchToWeapon;
            input.switchToWeapon = (Input.GetKeyDown("2")) ? 1 : input.switchToWeapon;
            input.switchToWeapon = (Input.GetKeyDown("3")) ? 2 : input.switchToWeapon;
            input.switchToWeapon = (Input.GetKeyDown("4")) ? 3 : input.switchToWeapon;
            input.switchToWeapon = (Input.GetKeyDown("5")) ? 4 : input.switchToWeapon;

            // #reloading
            input.isToReload = false;
            input.isToReload = Input.GetKeyDown("r");

            // #fire
            input.isToFire = Input.GetMouseButton(0);

            // #walk
            input.vertical = Input.GetAxis("Vertical");
            // GetAxis returns a smoothed value between -1 and 1.
            input.horizontal = Input.GetAxis("Horizontal");

            // #crouch
            input.isCrouching = Input.GetKey(KeyCode.LeftControl) || isForceCrouch;

            // #jump
            input.isToJump = Input.GetKeyDown(KeyCode.Space);
        }
	
        // Update is called once per frame
        void Update()
        {
            // Unity does not fix the Update order across components unless a script execution
            // order is set. A reader's Update may therefore see this frame's values or the
            // previous frame's.
            InputTrace();
        }
    }
}

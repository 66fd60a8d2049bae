/*
 * Turns player actions into Animator parameters and passes animation events back to the inventory.
 * ControlModule adds this component at runtime and sets controlModule before Start. Start then
 * takes the InventoryModule from it, along with the Animator on this object. The Set methods write
 * named parameters, and the bool flags they set to true are not reset anywhere in this class.
 * ReloadPoint and SwitchPoint receive an action string from animation events.
 * SwitchPoint("started") completes a weapon change through InventoryModule.OnAnimatorGunTake, and
 * every other action goes to the current weapon.
 */
using UnityEngine;

namespace PlayerControl
{
    public class MecanimModule : PlayerModule
    {
        [HideInInspector]
        public ControlModule controlModule;

        [HideInInspector]
        public InventoryModule inventoryModule;

        /// <summary>
        /// Start overwrites any inspector value with the Animator found on this GameObject.
        /// </summary>
        public Animator animator;

        void Awake()
        {
            
        }

        void Start()
        {
            inventoryModule = controlModule.inventoryModule;
            animator = GetComponent<Animator>();
        }
	
        // Update is called once per frame
        void Update()
        {
        
        }

        /// <summary>
        /// Only starts the animation. The weapon itself is swapped when the "started" switch event
        /// arrives.
        /// </summary>
        public void SwitchWeapon(Weaponry nextWeapon)
        {
            animator.SetBool("ToSwitch", true);
            animator.SetInteger("WeaponNO", nextWeapon.weaponInfo.weaponNO);
        }

        public void SetReloading()
        {
            animator.SetBool("ToReload", true);
        }

        public void SetShooting()
        {
            animator.SetBool("ToShoot", true);
        }

        public void SetMoveDir(Vector2 dir)
        {
            animator.SetFloat("Horizontal", dir.x);
            animator.SetFloat("Vertical", dir.y);

            // Diagonal input such as (1, 1) gives a magnitude of about 1.414, not 1.
            animator.SetFloat("Magnitude", dir.magnitude);
        }

        public void SetJumping()
        {
            animator.SetBool("ToJump", true);
        }

        public void SetLanding()
        {
            animator.SetBool("ToLand", true);
        }

        public void SetJumpCoeff(float jumpCoeff)
        {
            animator.SetFloat("JumpCoeff", jumpCoeff);
        }

        public void SetStandCoeff(float coeff)
        {
            animator.SetFloat("StandType", coeff);
        }

        public void SetCrouchIdle(bool state)
        {
            animator.SetBool("ToCrouchIdle", state);
        }

        /// <summary>
        /// The flag and the angle are written together, so the angle is in place when the rotation
        /// starts.
        /// </summary>
        public void SetRotating(float ang)
        {
            animator.SetBool("ToRotate", true);
            animator.SetFloat("RotAngle", ang);
        }

        #region animator callbacks
        public void ReloadPoint(string action)
        {
            if (inventoryModule.weapon != null)
            {
                inventoryModule.weapon.ReloadPoint(action);
            }
        }

        public void SwitchPoint(string action)
        {
            // "started" completes the inventory swap. Any other action string is passed to the
            // current weapon, if there is one.
            if (action == "started")
            {
                inventoryModule.OnAnimatorGunTake();
            }
            else
            {
                if (inventoryModule.weapon != null)
                {
                    inventoryModule.weapon.SwitchPoint(action);
                }
            }
                
        }
        #endregion
    }
}

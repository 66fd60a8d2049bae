/*
 * Holds inspector-assigned references to a character's skeleton bones and two skin objects, and
 * returns any of those bones by enum value through GetBone. The Transform fields are filled in the
 * inspector, not found at runtime. In Awake it looks up a ControlModule on its own GameObject and
 * keeps it in controlModule.
 */
using UnityEngine;

namespace PlayerControl
{
    public class BPHModule : PlayerModule
    {
        /// <summary>
        /// Values count up from 0 in declaration order. GetBone matches by enum member rather than
        /// by number, so its cases may be listed in a different order from the enum.
        /// </summary>
        public enum Bip
        {
            Head = 0,
            Neck,
            Spine1,
            Spine2,
            LeftForearm,
            LeftArm,
            LeftHand,
            LeftClavicle,
            RightForearm,
            RightArm,
            RightHand,
            RightClavicle,
            Hip,
            LeftThigh,
            LeftCalf,
            RightThigh,
            RightCalf
        }

        public Transform Head;
        public Transform Neck;
        public Transform Spine1;
        public Transform Spine2;

        public Transform LeftForearm;
        public Transform LeftArm;
        public Transform LeftHand;
        public Transform LeftClavicle;

        public Transform RightForearm;
        public Transform RightArm;
        public Transform RightHand;
        public Transform RightClavicle;

        public Transform Hip;

        public Transform LeftThigh;
        public Transform LeftCalf;

        public Transform RightThigh;
        public Transform RightCalf;

        public GameObject FPSSkin;
        public GameObject defaultSkin;

        [HideInInspector]
        public ControlModule controlModule;


        /// <summary>
        /// Each bone has a case below; a bone not assigned in the inspector comes back null.
        /// </summary>
        public Transform GetBone(Bip bone)
        {
            switch (bone)
            {
                case Bip.Head: return Head;
                case Bip.Neck: return Neck;
                case Bip.LeftClavicle: return LeftClavicle;
                case Bip.LeftForearm: return LeftForearm;
                case Bip.LeftArm: return LeftArm;
                case Bip.LeftHand: return LeftHand;
                case Bip.RightClavicle: return RightClavicle;
                case Bip.RightForearm: return RightForearm;
                case Bip.RightArm: return RightArm;
                case Bip.RightHand: return RightHand;
                case Bip.Spine2: return Spine2;
                case Bip.Spine1: return Spine1;
                case Bip.Hip: return Hip;
                case Bip.LeftThigh: return LeftThigh;
                case Bip.LeftCalf: return LeftCalf;
                case Bip.RightThigh: return RightThigh;
                case Bip.RightCalf: return RightCalf;
            }
            // Reached only for a value that is not a declared member, such as (Bip)17 made by
            // casting an int.
            return null;
        }

        // Use this for initialization
        void Awake()
        {
            // GetComponent searches only this GameObject, so controlModule is set only if a
            // ControlModule sits on the same object.
            controlModule = GetComponent<ControlModule>();
        }

        void Start () 
        {	
            
        }
	
        // Update is called once per frame
        void Update () 
        {	
            
        }
    }
}

/*
 * Manages a player's weapon slots and the active weapon. Awake binds each Weaponry to the
 * ControlModule, makes slot 0 the active weapon and notifies every IInventoryEvents component on
 * the GameObject. A local player switches weapons from InputModule.switchToWeapon. SwitchWeapon
 * records the target slot and starts the switch animation through MecanimModule. The animator's
 * SwitchPoint("started") callback then reaches OnAnimatorGunTake, which swaps the active weapon
 * and raises OnWeaponSet. Over the network, OnNetworkDataSend writes the current weapon number and
 * a Hashtable of five slot infos under the "IVM" tag. OnNetworkDataRecived reads the same layout
 * back and switches to the slot whose weapon matches.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using NetworkData;

namespace PlayerControl
{
    public class InventoryModule : PlayerModule, INetowrkEvents
    {
        /// <summary>
        /// Holds the most recently received remote state. The constructor fills five placeholder
        /// slots with weaponNO -1, the value this class uses to mean an empty slot.
        /// </summary>
        public class NetworkInfo
        {
            public List<WeaponInfo> weaponSlot;
            public int curWeaponNo = -1;

            public NetworkInfo()
            {
                weaponSlot = new List<WeaponInfo>();
                for (int i = 0; i < 5; i++)
                {
                    weaponSlot.Add(new WeaponInfo()
                    {
                        weaponNO = -1
                    });
                }
            }
        }

        public const string tagNetwork = "IVM";
        public const string tag = "Inventory Module";

        [HideInInspector]
        public ControlModule controlModule;

        [HideInInspector]
        public MecanimModule mecanimModule;

        [HideInInspector]
        public InputModule inputModule;

        [HideInInspector]
        public Weaponry weapon = null;

        /// <summary>
        /// Set in the inspector. Null entries are empty slots. The network methods index slots 0 to
        /// 4, so the list needs at least five entries, and Awake needs slot 0 to be non-null.
        /// </summary>
        public List<Weaponry> weaponSlot;

        private WeaponInfo nextWeaponInfo;

        private NetworkDataContainer.NetworkData networkData = new NetworkDataContainer.NetworkData();
        private NetworkInfo networkInfo = new NetworkInfo();

        /// <summary>
        /// nextWeaponSlot holds the target slot until the animation callback. curWeaponSlot changes
        /// at request time, so during a switch it can differ from the slot that holds weapon.
        /// </summary>
        private int nextWeaponSlot = -1;
        private int curWeaponSlot = -1;

        private List<IInventoryEvents> inventoryImpls = new List<IInventoryEvents>();


        // Use this for initialization
        void Awake()
        {
            controlModule = GetComponent<ControlModule>();
            // ControlModule.Awake creates this reference, so it is set here only if that Awake has
            // already run.
            mecanimModule = controlModule.mecanimModule;
            inputModule = GetComponent<InputModule>();

            foreach (Weaponry wrp in weaponSlot)
            {
                if (wrp != null)
                {
                    wrp.SetPlayer(controlModule);
                }
            }

            // Slot 0 becomes the starting weapon without any animation.
            weapon = weaponSlot[0];
            weapon.SetAsDefault();
            curWeaponSlot = 0;

            // Listeners are gathered once here. Components added later are not notified.
            IInventoryEvents[] ie = GetComponents<IInventoryEvents>();
            foreach (var i in ie)
            {
                inventoryImpls.Add(i);
            }

            // Raised after weapon is set, so listeners receive the starting weapon.
            OnInventoryInit(weaponSlot, weapon);
        }

        #region API
        public void SetWeapon(WeaponInfo weapon)
        {

        }

        /// <summary>
        /// Returns false for an empty slot or the current slot; otherwise it starts the switch and
        /// returns true. A slotNO outside the list throws ArgumentOutOfRangeException. The active
        /// weapon changes later, in OnAnimatorGunTake.
        /// </summary>
        public bool SwitchWeapon(int slotNO)
        {
            if (weaponSlot[slotNO] == null)
            {
                return false; // weapon is not acquired
            }

            if (curWeaponSlot == slotNO)
                return false;

            nextWeaponInfo = weaponSlot[slotNO].weaponInfo;
            curWeaponSlot = nextWeaponSlot = slotNO;

            mecanimModule.SwitchWeapon(weaponSlot[slotNO]);

            return true;
        }

        /// <summary>
        /// Reached through MecanimModule.SwitchPoint("started"). It relies on nextWeaponSlot
        /// already holding a slot chosen by SwitchWeapon. The old weapon is made secondary before
        /// the new one becomes default.
        /// </summary>
        public void OnAnimatorGunTake()
        {
            print(" OnAnimatorGunTake ");
            if (weapon != null)
            {
                weapon.SetAsSecondary();
            }
            
            weapon = weaponSlot[nextWeaponSlot];
            weapon.SetAsDefault();
            nextWeaponInfo = null;

            OnWeaponSet(weapon);
        }

        public void DropWeapon(Weaponry weapon)
        {

        }
        #endregion

        void Start()
        {

        }

        private void InputTrace()
        {
            InputModule.Inputs input = inputModule.input;

            if (input.switchToWeapon != -1)
            {
                // For example, key "3" gives index 2. An empty slot (null) differs from the active
                // weapon and gets through this check, but SwitchWeapon then returns false.
                if (weaponSlot[input.switchToWeapon] != weapon)
                {
                    SwitchWeapon(input.switchToWeapon);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Only the local player reads input. Remote copies change weapons through
            // OnNetworkDataRecived.
            if (controlModule.isLocal)
            {
                InputTrace();
            }
        }

        #region events
        void OnInventoryInit (List<Weaponry> weaponList, Weaponry weapon)
        {
            foreach (var i in inventoryImpls)
            {
                i.OnInventoryInit(weaponList, weapon);
            }
        }

        void OnWeaponSet(Weaponry weapon)
        {
            foreach (var i in inventoryImpls)
            {
                i.OnWeaponSet(weapon);
            }
        }
        #endregion

        #region Network API
        /// <summary>
        /// Expected layout: datalist[0] is the current weaponNO as an int, and datalist[1] is a
        /// Hashtable with int keys 0 to 4, each holding a hashed WeaponInfo.
        /// </summary>
        public void OnNetworkDataRecived(NetworkDataContainer dataContainer)
        {
            networkData = dataContainer.GetData(InventoryModule.tagNetwork);

            networkInfo.curWeaponNo = (int)networkData.datalist[0];

            Hashtable receivedSlots = (Hashtable)networkData.datalist[1];
            // Cleared and then refilled with exactly five entries, so indices 0 to 4 stay aligned
            // with weaponSlot.
            networkInfo.weaponSlot.Clear();
            int readSlot;
            for (readSlot = 0; readSlot < 5; readSlot++)
            {
                WeaponInfo receivedInfo = WeaponInfo.GetUnhashedInfo((Hashtable)receivedSlots[readSlot]);
                networkInfo.weaponSlot.Add(receivedInfo);
            }

            int checkSlot;
            for (checkSlot = 0; checkSlot < 5; checkSlot++)
            {
                // An empty local slot is treated as weaponNO -1 so that it can be compared with an
                // empty remote slot.
                WeaponInfo cWeapon = (weaponSlot[checkSlot] != null) ? weaponSlot[checkSlot].weaponInfo : new WeaponInfo() { weaponNO = -1 };
                WeaponInfo nWeapon = networkInfo.weaponSlot[checkSlot];

                if (cWeapon.weaponNO != nWeapon.weaponNO || cWeapon.weaponID != nWeapon.weaponID)
                {
                    // Called for each slot whose number or ID differs, including slots whose local
                    // entry is null.
                    DropWeapon(weaponSlot[checkSlot]);
                }

            }

            int searchSlot;
            for (searchSlot = 0; searchSlot < 5; searchSlot++)
            {
                // Picks the first slot whose weapon number equals the received current weapon. If
                // none matches, the weapon stays as it is. If the match is already current,
                // SwitchWeapon returns false.
                if (weaponSlot[searchSlot] != null && weaponSlot[searchSlot].weaponInfo.weaponNO == networkInfo.curWeaponNo)
                {
                    SwitchWeapon(searchSlot);
                    break;
                }
            }
        }

        public void OnNetworkDataSend(NetworkDataContainer dataContainer)
        {
            // The first send creates and registers the entry. Later sends refill the object held
            // in networkData.
            if (dataContainer.GetData(InventoryModule.tagNetwork) == null)
            {
                networkData = new NetworkDataContainer.NetworkData();
                networkData.header = InventoryModule.tagNetwork;
                dataContainer.AddData(networkData);
            }

            networkData.datalist.Clear();
            // Needs weapon to be non-null.
            networkData.datalist.Add(weapon.weaponInfo.weaponNO);
            int i = 0;
            Hashtable ht = new Hashtable();

            foreach (Weaponry wrp in weaponSlot)
            {
                if (wrp != null)
                {
                    // Keys are ints in list order, which matches the receivedSlots[readSlot]
                    // lookup on the receiving side.
                    ht.Add(i, wrp.weaponInfo.GetHashedInfo());
                }
                else
                {
                    ht.Add(i, new WeaponInfo() { weaponNO = -1 }.GetHashedInfo());
                }
                i++;
            }

            networkData.datalist.Add(ht);
        }
        #endregion
    }
}

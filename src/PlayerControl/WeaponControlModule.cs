/*
 * Tracks the player's current weapon from inventory events and carries that weapon's network state
 * under the WCM header. On send, it asks the weapon for a WeaponNetworkInfo and flattens it into
 * one block: the weapon hashtable, the object count, then the objects. On receive, it checks and
 * rebuilds that layout and passes it to the current weapon, if there is one.
 */
using System.Collections.Generic;
using UnityEngine;


namespace PlayerControl
{
    /// <summary>
    /// Weapon control module controls the weapon on the player and all of its properties
    /// </summary>
    public class WeaponControlModule : PlayerModule, IInventoryEvents, INetowrkEvents
    {
        public const string tagNetwork = "WCM";
        public const string tag = "WeaponControlModule";
        //player
        private Weaponry curWeapon;

        private NetworkDataContainer.NetworkData networkData = new NetworkDataContainer.NetworkData();

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnInventoryInit(List<Weaponry> weaponList, Weaponry curWeapon)
        {
            this.curWeapon = curWeapon;
        }

        public void OnWeaponSet(Weaponry weapon)
        {
            curWeapon = weapon;
        }

        public void OnNewWeaponSet(Weaponry weapon)
        {

        }

        public void OnDropWeapon(Weaponry weapon)
        {
            // Clears the reference only when the dropped weapon is the current one, matched by
            // weaponID.
            if (weapon.weaponInfo.weaponID == curWeapon.weaponInfo.weaponID)
            {
                curWeapon = null;
            }
        }

        #region network events
        public void OnNetworkDataRecived(NetworkDataContainer dataContainer)
        {
            // Caches the container's own block, so a later send finds the header present and
            // clears and refills this same object.
            networkData = dataContainer.GetData(WeaponControlModule.tagNetwork);

            if (networkData == null || networkData.datalist.Count < 2)
            {
                return;
            }

            WeaponNetworkInfo info = new WeaponNetworkInfo();

            info.weaponData = (ExitGames.Client.Photon.Hashtable)networkData.datalist[0];

            var listCount = (int)networkData.datalist[1];

            var startPoint = 2;

            // Rejects a count that would read past the list; for example, with 5 values and
            // startPoint 2, listCount may be at most 3.
            if (listCount < 0 || listCount > networkData.datalist.Count - startPoint)
            {
                return;
            }

            for (int i = 0; i < listCount; i++)
            {
                info.objList.Add(networkData.datalist[startPoint]);
                startPoint++;
            }

            if (curWeapon != null)
            {
                curWeapon.OnNetworkDataRecived(info);
            }
        }

        public void OnNetworkDataSend(NetworkDataContainer dataContainer)
        {
            if (dataContainer.GetData(WeaponControlModule.tagNetwork) == null)
            {
                networkData = new NetworkDataContainer.NetworkData();
                networkData.header = WeaponControlModule.tagNetwork;
                dataContainer.AddData(networkData);
            }

            // When the header already exists, this relies on networkData being the container's
            // block, cached by an earlier send or receive.
            networkData.datalist.Clear();

            // With no current weapon the block is sent empty, and the receiver ignores it because
            // it holds fewer than two values.
            if (curWeapon != null)
            {
                WeaponNetworkInfo wInfo = new WeaponNetworkInfo();
                curWeapon.OnNetworkDataSend(ref wInfo);
                networkData.datalist.Add(wInfo.weaponData);
                networkData.datalist.Add(wInfo.objList.Count);
                networkData.datalist.AddRange(wInfo.objList);
            }

        }
        #endregion
    }
}

using System.Collections.Generic;

namespace PlayerControl
{
    /// <summary>
    /// A module told by InventoryModule of the loadout at start and of each weapon it equips.
    /// </summary>
    public interface IInventoryEvents
    {
        void OnInventoryInit(List<Weaponry> weaponList, Weaponry weapon);
        void OnWeaponSet(Weaponry weapon);
    }
}

using UnityEngine;

/// <summary>
/// Base of the inventory's item types.
/// </summary>
public class InventoryItem : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Placeholder item type with no behaviour yet.
/// </summary>
public class InventoryWeapon : InventoryItem {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Mask holds a price, an id and a bought flag, and only the flag can change after construction.
 * StoreManager is a scene-wide instance that collects masks through AddMask.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mask{
    private string price;
    private string maskId;
    private bool isBought;


    /// <summary>
    /// Leaves price and id null and the flag false.
    /// </summary>
    public Mask(){
        
        
    }
    public Mask(string price, string maskId, bool isBought){
        this.price = price;
        this.maskId = maskId;
        this.isBought = isBought;
        
    }

    public int MaskNO{
        get{
            // Every mask reports -1.
            return -1;
        }
    }
    public string MaskId{
        get{
            return maskId;
        }
    }
    public string Price{
        get{
            return price;
        }
    }

    public bool IsBought{
        get{
            
            return isBought;
        }
        set{
            isBought = value;
        }
    }

}

public class StoreManager : MonoBehaviour {

    public static StoreManager Instance;

    [HideInInspector]
    public List<Mask> allMasks; 
	public bool isRemovedADS;

	void Start () {

    }

    void Awake(){
        Instance = this;
        // The list is made here, so AddMask works only after Awake.
        allMasks = new List<Mask>();

    }

    public void Initialize(){
    }

    void Update () {
    
	}

    public void AddMask(Mask mask){
        allMasks.Add(mask);
    }
}

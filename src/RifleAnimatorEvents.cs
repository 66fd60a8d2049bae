/*
 * Handles rifle reload animation events by moving a magazine between the gun and the left hand.
 * AttachMagazine attaches a spawned copy to leftHand and hides the gun's magazine. ThrowMagazine
 * throws the held copy, and PlaceMagazine shows the gun's magazine again and destroys the copy.
 * Attach must come first, because until then magazineController points at the gun's own magazine.
 */
using UnityEngine;

public class RifleAnimatorEvents : WeaponAnimatorEvents 
{
    [HideInInspector]
    public MagazineController magazineController;
    public GameObject magazinePrefab;
    public Transform leftHand;

    public override void Awake()
    {
        base.Awake();
        magazineController = magazinePrefab.GetComponent<MagazineController>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void AttachMagazine()
    {
        // magazinePrefab is the magazine object on the gun itself, and it is cloned here rather
        // than moved.
        var magazine = GameObject.Instantiate(magazinePrefab);
        magazineController = magazine.GetComponent<MagazineController>();
        magazineController.AttachHand(leftHand);
        magazinePrefab.SetActive(false);
    }

    void ThrowMagazine()
    {
        magazineController.Throw();
    }

    void PlaceMagazine()
    {
        magazinePrefab.SetActive(true);
        Destroy(magazineController.gameObject);
    }

    public override void SwitchPoint(string action)
    {
    }

    public override void ReloadPoint(string action)
    {
        if (action == "ThrowMagazine") 
        {
            ThrowMagazine();
        }

        if (action == "PlaceMagazine")
        {
            PlaceMagazine();
        }

        if (action == "AttachMagazine")
        {
            AttachMagazine();
        }
    }

}

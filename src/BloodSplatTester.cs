/*
 * On each left click, casts a ray from this object's camera through the mouse and hands any hit
 * within 1000 units to a blood splatter controller.
 */
using UnityEngine;

public class BloodSplatTester : MonoBehaviour 
{
    private BloodSplatterController bloodSplatterController;

    void Start()
    {
        // Looked up by object name once; Update assumes that object exists and has this component.
        bloodSplatterController = GameObject.Find("BloodSplatterController").GetComponent<BloodSplatterController>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000f))
            {
                Debug.Log("Raycast");
                bloodSplatterController.effect(hit.point, hit.normal, -hit.normal, hit.collider);
            }
        }
    }
} // class

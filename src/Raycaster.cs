using UnityEngine;

public class Raycaster : MonoBehaviour
{
    /// <summary>
    /// Returns true and fills hit with the nearest collider within dist along direction.
    /// </summary>
    public static bool Raycast(Vector3 startPos, Vector3 direction, float dist, out RaycastHit hit, string[] hitObj)
    {
        if (Physics.Raycast(startPos, direction, out hit, dist))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class UI_SHRLeftCartrige : MonoBehaviour 
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

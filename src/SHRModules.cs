using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Scene holder found by the "SHRModules" tag; the range controller expects at least three
/// generators, in easy, middle, hard order.
/// </summary>
public class SHRModules : MonoBehaviour {
    public List<SHRGenerator> generatorList;
    public List<PlayerController> playersList;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

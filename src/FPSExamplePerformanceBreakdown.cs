/*
 * Builds a grid of primitive cubes without colliders at startup, then after a four-second
 * coroutine delay asks the FPSGraphC component on this object to show its performance view.
 */
using UnityEngine;
using System.Collections;

public class FPSExamplePerformanceBreakdown : MonoBehaviour {

	private int animateCount = 6000; // Cubes

	// Use this for initialization
	void Awake()
	{                          
		// Delayed start important...
		StartCoroutine(showGraph(4f));
	}

	void Start ()
	{
		// create a bunch of cubes...	
		int cubeCount = 0;
		// The cube root of 6000 is about 18.17, which rounds to 18, so 18³ = 5832 cubes are made
		// rather than exactly animateCount.
		int cubeSide = System.Convert.ToInt32(Mathf.Pow(animateCount, 0.33333334f));
		Vector3 box;
        
		for (var ix=0; ix<cubeSide; ix++)
		{
			for (var iy=0; iy<cubeSide; iy++)
			{
				for (var iz=0; iz<cubeSide; iz++)
				{
					var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
					Destroy(cube.GetComponent(typeof(BoxCollider)));
					box = new Vector3(ix*3,iy*3,iz*3);
					cube.transform.position = box;
					cube.name = "cube"+cubeCount;
					cubeCount++;
				}
			}
		}
	}


	IEnumerator showGraph(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		var fpsGraph = gameObject.GetComponent<FPSGraphC>();
		fpsGraph.showPerformance();
	}


}

/*
 * On each left click, casts a ray from this object's camera through the cursor, up to 1000 units,
 * and shows a main-player impact where it hits; it needs a scene object named
 * BulletEffectsController.
 */
using UnityEngine;

public class BulletEffectTester : MonoBehaviour
{
	private BulletEffectsController bulletEffectsController;

	private void Start()
	{ 
		bulletEffectsController = GameObject.Find("BulletEffectsController").GetComponent<BulletEffectsController>();
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000))
			{
				bulletEffectsController.effect(hit.point, hit.normal, hit.collider, true);
			}
		}
	}
}

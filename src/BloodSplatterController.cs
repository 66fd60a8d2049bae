/*
 * Places blood for a hit: a pooled particle splatter at the impact, and an atlas decal on a
 * surface found behind it by a raycast along the shot direction. The static instance is set in
 * Awake, and the mask and decal renderer are set in Start, so effect needs Start to have run.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodSplatterController : MonoBehaviour
{
    private int layerMask;
    private FastDecalsAtlasRenderer fastDecalsAtlasRenderer;
    private GameObject bloodSplatter;
    public static BloodSplatterController instance;
    /// <summary>
    /// Small push, in world units, along a normal or direction when placing splatters and decals.
    /// </summary>
    private float OFFSET = 0.001f;
    public float distance = 5f;
    /// <summary>
    /// Most splatters alive at once; reaching it recycles one before the next spawns.
    /// </summary>
    private static int SIZE = 2;

    private void Awake() {
        instance = this;
        bloodSplatter = (GameObject)Resources.Load("BloodSplat.sm.03", typeof(GameObject));
    }

    private void Start() {
        fastDecalsAtlasRenderer = GetComponent<FastDecalsAtlasRenderer>();
        var DefaultLayer = LayerMask.NameToLayer("Default");
        var BloodIgnoreLayer = LayerMask.NameToLayer("BloodIgnoreLayer");
        // Shift binds tighter than |, so the mask holds just the two layer bits; e.g. layers 0 and
        // 8 give 1 | 256 = 257.
        layerMask = 1 << DefaultLayer | 1 << BloodIgnoreLayer;
    }

    public void effect(Vector3 point, Vector3 normal, Vector3 direction, Collider originalCollider)
    {
        newBloodSplatterInstance(point, direction);
        RaycastHit hit;
        if (Physics.Raycast(new Ray(point, direction), out hit, distance, layerMask))
        {
            // If the ray first meets the collider that was shot, it restarts 0.3 units past that
            // hit so the decal lands behind it; if that second ray hits nothing, only the splatter
            // shows.
            if (hit.collider == originalCollider) {
                point = (hit.point + (direction * 0.3f));
                if(!Physics.Raycast(new Ray(point, direction), out hit, distance, layerMask)) {
                    return;
                }
            }
            BloodLayer bloodLayer = hit.collider.GetComponent<BloodLayer>();
            if(bloodLayer != null && bloodLayer.isIngored) {
                return;
            }
            if (bloodLayer != null)
            {
                float scale = 1f;

                Vector3 p = hit.point;
                // Exact type check: only a plain BoxCollider gets a decal, and the integer
                // Random.Range excludes its maximum, so the atlas cell is 0 to 5.
                if (hit.collider.GetType() == typeof(BoxCollider))
                {
                    int rectColor = Random.Range(0, 6);
                    fastDecalsAtlasRenderer.DrawDecal(p + (hit.normal * OFFSET), scale, rectColor, hit.normal);
                }  
            }
        }
    }

    private void newBloodSplatterInstance(Vector3 point, Vector3 normal)
    {
        Vector3 pNormal = point + (normal * OFFSET);
        // With two spawned, the one with the lowest AutoRecycle delay under 10 is recycled; e.g.
        // delays 3 and 7 recycle the one at 3.
        if (ObjectPool.CountSpawned(bloodSplatter) == SIZE) {
            List<GameObject> spawnedObjects = ObjectPool.GetSpawned(bloodSplatter);
            GameObject targetGO = null;
            float lifeTime = 10;
            foreach (GameObject spawnedParticle in spawnedObjects) {
                float curLeftTime = spawnedParticle.GetComponent<AutoRecycle>().GetDelay();
                if (curLeftTime < lifeTime) {
                    lifeTime = curLeftTime;
                    targetGO = spawnedParticle;
                }
            }
            ObjectPool.Recycle(targetGO);
        }
        GameObject bloodSplatterIns = ObjectPool.Spawn(bloodSplatter, pNormal);
        bloodSplatterIns.transform.rotation = Quaternion.LookRotation(normal);
        bloodSplatterIns.GetComponent<BloodEffect>().Emit();      
    }
}

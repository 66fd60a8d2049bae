/*
 * Shows bullet impacts: for a hit it picks the surface material, draws a decal from the shared
 * atlas and plays a pooled particle effect. Start creates a pool of six for each of the three
 * impact prefabs, and callers reach the component through the static instance set in Awake. When a
 * pool is full, the main player's impacts replace others' while other players' impacts are
 * dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletEffectsController : MonoBehaviour
{
	public GameObject concreteBImpact;
	public GameObject metalBImpact;
	public GameObject woodBImpact;
    private FastDecalsAtlasRenderer fastDecalAtlasRenderer;
    public static BulletEffectsController instance;
    private static int SIZE = 6; // per Concrete, Metal, Wood

    private void Awake() {
        instance = this;
        // Each prefab needs BulletEffectConfiguration, which newParticleInstance reads and writes
        // on spawned copies; a missing one is only logged here.
        if (concreteBImpact.GetComponent<BulletEffectConfiguration>() == null) {
            AppLogger.LogError("BulletEffectConfiguration not found");
        }
        if (metalBImpact.GetComponent<BulletEffectConfiguration>() == null)
        {
            AppLogger.LogError("BulletEffectConfiguration not found");
        }
        if (woodBImpact.GetComponent<BulletEffectConfiguration>() == null)
        {
            AppLogger.LogError("BulletEffectConfiguration not found");
        }


    }

    private void Start() {
        ObjectPool.CreatePool(concreteBImpact, SIZE);
        ObjectPool.CreatePool(metalBImpact, SIZE);
        ObjectPool.CreatePool(woodBImpact, SIZE);
        fastDecalAtlasRenderer = GetComponent<FastDecalsAtlasRenderer>();
    }

    //Creates a new effect (bullet impact decal at hit point).
    public void effect(Vector3 point, Vector3 normal, Collider collider, bool mainPlayer)
    {
        // The decal sits 0.01 units off the surface, and the occlusion test uses that same point,
        // skipping the whole impact when it is not visible.
        var pFixed = point + (normal * 0.01f);
        if (!CheckVisible(pFixed))
        {
            AppLogger.Log("BulletEffect ignored");
            return;
        }

        MaterialTypes type = MaterialTypes.NONE;
        //Determine what the bullet hit (in this case the tag gets checked).
        if (collider.tag == "WoodMaterial")
        {
            type = MaterialTypes.WOOD;
        }
        else if (collider.tag == "MetalMaterial")
        {
            type = MaterialTypes.METAL;
        }
        else if (collider.tag == "ConcreteMaterial")
        {
            type = MaterialTypes.CONCRETE;
        }
        else
        {
            // Untagged colliders fall back to a BulletEffect component; with neither, type stays
            // NONE and the switch draws nothing.
            BulletEffect bulletEffect = collider.GetComponent<BulletEffect>();
            if(bulletEffect != null)
            {
                type = bulletEffect.type;
            }
        }  

        switch (type)
        {
            case MaterialTypes.CONCRETE:
                // Atlas cells are grouped by material: Random.Range excludes its maximum, so
                // concrete uses 0 to 3, metal 4 to 7, wood 8 to 11; the particle uses the
                // unshifted point.
                fastDecalAtlasRenderer.DrawDecal(pFixed, 0.15f, Random.Range(0, 4), normal);
                newParticleInstance(point, normal, concreteBImpact, mainPlayer);
                break;

            case MaterialTypes.METAL:
                fastDecalAtlasRenderer.DrawDecal(pFixed, 0.15f, Random.Range(4, 8), normal);
                newParticleInstance(point, normal, metalBImpact, mainPlayer);
                break;

            case MaterialTypes.WOOD:
                fastDecalAtlasRenderer.DrawDecal(pFixed, 0.15f, Random.Range(8, 12), normal);
                newParticleInstance(point, normal, woodBImpact, mainPlayer);
                break;
        }
    }

    private bool CheckVisible(Vector3 point) {
        return ControllerOcclusionDynamic.instance.IsObjectVisible(point);
    }

    private void newParticleInstance(Vector3 point, Vector3 normal, GameObject prefab, bool mainPlayer)
    {
        // Full pool and a main-player shot: recycle the first spawned effect not fired by the main
        // player; e.g. if two of the six are others', the first of those in the list goes.
        if (mainPlayer && ObjectPool.CountSpawned(prefab) == SIZE) {
            List<GameObject> spawnedObjects = ObjectPool.GetSpawned(prefab);
            GameObject targetGO = null;
            foreach (GameObject spawnedParticle in spawnedObjects) {
                if (!spawnedParticle.GetComponent<BulletEffectConfiguration>().mainPlayerBullet) {
                    targetGO = spawnedParticle;
                    break;
                }
            }
            // All six belong to the main player: recycle the one whose AutoRecycle delay is
            // lowest, searching below 10.
            if (targetGO == null) {
                float lifeTime = 10;
                foreach (GameObject spawnedParticle in spawnedObjects)
                {
                    float curLeftTime = spawnedParticle.GetComponent<AutoRecycle>().GetDelay();
                    if (curLeftTime < lifeTime)
                    {
                        lifeTime = curLeftTime;
                        targetGO = spawnedParticle;
                    }
                }
            }      
            ObjectPool.Recycle(targetGO);
        }
        else if (ObjectPool.CountSpawned(prefab) == SIZE) {
            return;
        }

        GameObject particle = ObjectPool.Spawn(prefab, point);
        // Set on every spawn so a reused pooled object never keeps its previous shooter's value.
        particle.GetComponent<BulletEffectConfiguration>().mainPlayerBullet = mainPlayer;
        particle.transform.rotation = Quaternion.LookRotation(normal);
        particle.GetComponent<ParticleSystem>().Play();
    }
}

/*
 * Recycles a pooled impact effect on any frame its particles are seen by no camera.
 */
using ObjectPoolExtension;
using UnityEngine;

public class BulletEffectConfiguration : MonoBehaviour
{
    [HideInInspector] public bool mainPlayerBullet;

    private void OnEnable()
    {

    }

    private void Update()
    {
        if (!GetComponent<ParticleSystemRenderer>().isVisible)
        {
            gameObject.Recycle();
        }
    }
}

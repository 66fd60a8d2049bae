/*
 * Collects child ParticleEmitters once at Awake so Emit can fire a burst from each.
 */
using UnityEngine;

public class BloodEffect : MonoBehaviour
{
    ParticleEmitter[] emmitters;

    void Awake()
    {
        emmitters = GetComponentsInChildren<ParticleEmitter>();
    }

    public void Emit()
    {
        foreach (var item in emmitters)
        {
            item.Emit();
        }
    }
}

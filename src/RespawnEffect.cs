/*
 * Plays a colour blend on respawn: ApplyEffect restarts it, and Update drives the
 * AmplifyColorEffect blend from the curve over elapsed time, disabling the effect once the value
 * reaches 1.
 */
using UnityEngine;

public class RespawnEffect : MonoBehaviour {

    private AmplifyColorEffect amplifyColorEffect;
    public AnimationCurve blendCurve;
    private float blendStartTime;
    void Start () {
        amplifyColorEffect = GetComponent<AmplifyColorEffect>(); 
        amplifyColorEffect.enabled = false;
	}
	
	void Update () {
        if (amplifyColorEffect.enabled)
        {
            amplifyColorEffect.BlendAmount = blendCurve.Evaluate(blendStartTime);
            if (amplifyColorEffect.BlendAmount >= 1f)
            {
                amplifyColorEffect.enabled = false;
            }
            // Time advances after evaluation, so the first frame uses the curve's value at 0.
            blendStartTime += Time.deltaTime;
        }
    }
    
	
	public void ApplyEffect()
    {
        amplifyColorEffect.BlendAmount = 0.0f;
        amplifyColorEffect.enabled = true;
        blendStartTime = 0.0f;
    }
}

/*
 * Runs a blur state machine driven by the public flag b: setting b while the state is NUN requests
 * a blur, and clearing b after the blur has taken hold returns the state to NUN and hides
 * blurImage. The attached BlurEffect is switched off at Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BlurEffect))]
public class CameraBlur : MonoBehaviour
{
    public RawImage blurImage;
    BlurEffect blurEffect;
    Canvas canvas;

	// Use this for initialization
	void Start ()
    {
        blurEffect = GetComponent<BlurEffect>();
        blurEffect.enabled = false;
	}
    static int BLURED = 1;
    static int BLUR = 2;
    static int NUN = 3;
    bool[] statusArr;
    private int blurStatus = NUN;
    private RenderTexture rt;
    public bool b = false;
	void Update ()
    {
        if (b && blurStatus == NUN)
        {
            blur();
        }
        else if (!b && blurStatus == BLURED)
        {
            unblur();
        }
        if (blurStatus == NUN)
        {
            blurImage.gameObject.SetActive(false);
        }
	}
   public void blur()
    {
        blurStatus = BLUR;
    }
    public void unblur()
    {
        blurStatus = NUN;
        blurImage.gameObject.SetActive(false);
        
    }
    public bool isBlurActive()
    {
        return blurStatus == BLURED;
    }
    void LateUpdate()
    {
        // The promotion runs after every Update has finished, so isBlurActive turns true one step
        // after blur is called.
        if (blurStatus == BLUR)
        {
            blurStatus = BLURED;
        }
    }
}

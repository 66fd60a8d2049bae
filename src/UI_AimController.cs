/*
 * Places four crosshair pieces around the screen centre so their spread follows the gun's aim
 * dispersion, and switches the sight images between default and sniper modes. Awake caches the
 * RectTransforms of the first four aimT objects and takes the camera controller from the play
 * menu. While in Default mode and a gun exists, Update passes the gun's current dispersion angle
 * to SetAimT. SetAimT tilts the camera's forward direction by that angle plus the gun's extra aim
 * angle, projects the point to the screen and turns its offset from the screen centre into menu
 * units. Sniper mode freezes the pieces where they last were.
 */
using UnityEngine;

public class UI_AimController : MonoBehaviour {

    public SightMode curMode;

    public UI_PlayMenuController UI_playMenu;
    public CameraController camController;
    public PlayerController pController;

    public GameObject[] aimT;

    RectTransform[] rectT;

    public enum SightMode
    {
        Default,
        Sniper
    }

    public GameObject sightImage_sniper;
    public GameObject sightImage_default;

    void Awake()
    {
        // UI_playMenu must be assigned before Awake runs, and its camController overrides any
        // value set in the inspector.
        camController = UI_playMenu.camController;

        rectT = new RectTransform[4];

        // aimT must hold at least four objects, each with a RectTransform; the pieces come out as
        // top, right, bottom and left in index order.
        for (int i = 0; i < 4; i++)
        {
            rectT[i] = aimT[i].GetComponent<RectTransform>();
        }
    }

    // Use this for initialization
    void Start () {
	
	}

    
    /// <summary>
    /// Only the default sight image is toggled here; the sniper image is switched separately
    /// through SetSightActive_sniper.
    /// </summary>
    public void SetSightMode(SightMode mode)
    {
        curMode = mode;
        if (mode == SightMode.Default)
        {
            if (sightImage_default != null)
            {
                sightImage_default.SetActive(true);
            }
        }
        
        if (mode == SightMode.Sniper)
        {
            if (sightImage_default != null)
            {
                sightImage_default.SetActive(false);
            }
        }
    }
    public void SetSightActive_sniper(bool enabled)
    {
        sightImage_sniper.gameObject.SetActive(enabled);


        // On mobile, the sniper sight swaps the single fire button for the left and right fire
        // buttons, and turning it off swaps them back.
        if (ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Mobile)
        {
            UI_Controls.instance.buttonFireLeft.SetActive(enabled);
            UI_Controls.instance.buttonFireRight.SetActive(enabled);
            UI_Controls.instance.buttonFire.SetActive(!enabled);
        }
    }
    public void SetAimT(float angle)
    {
        Vector2 screenCenter = Vector2.zero;
        // Integer division truncates, e.g. a width of 1365 gives a centre x of 682.
        screenCenter.x = Screen.width / 2;
        screenCenter.y = Screen.height / 2;

        float addAngle = pController.gun.addAngleAim;

        Vector2 v = Vector2.zero;

        // Projects a point one unit ahead of the camera, tilted about local X; the negative angle
        // tilts upward, so this is the top piece. With angle 2 and addAngle 1 the direction is 3
        // degrees above forward. The screen-space depth is dropped when converting to Vector2.
        v = camController.GetComponent<Camera>().WorldToScreenPoint(camController.transform.position + camController.transform.TransformDirection(Quaternion.AngleAxis(-angle - addAngle, Vector3.right) * Vector3.forward));
        v += new Vector2(0.02f, 0.02f);
        v -= screenCenter;
        // The offset from the centre is converted per axis by ScreenToMenu and used as the piece's
        // local position.
        v = new Vector2(UI_PlayMenuController.ScreenToMenu(v.x), UI_PlayMenuController.ScreenToMenu(v.y));
        rectT[0].localPosition = v;

        v = camController.GetComponent<Camera>().WorldToScreenPoint(camController.transform.position + camController.transform.TransformDirection(Quaternion.AngleAxis(angle + addAngle, Vector3.up) * Vector3.forward));
        v += new Vector2(0.02f, 0.02f);
        v -= screenCenter;
        v = new Vector2(UI_PlayMenuController.ScreenToMenu(v.x), UI_PlayMenuController.ScreenToMenu(v.y));
        rectT[1].localPosition = v;

        v = camController.GetComponent<Camera>().WorldToScreenPoint(camController.transform.position + camController.transform.TransformDirection(Quaternion.AngleAxis(angle + addAngle, Vector3.right) * Vector3.forward));
        v += new Vector2(0.02f, 0.02f);
        v -= screenCenter;
        v = new Vector2(UI_PlayMenuController.ScreenToMenu(v.x), UI_PlayMenuController.ScreenToMenu(v.y));
        rectT[2].localPosition = v;

        v = camController.GetComponent<Camera>().WorldToScreenPoint(camController.transform.position + camController.transform.TransformDirection(Quaternion.AngleAxis(-angle - addAngle, Vector3.up) * Vector3.forward));
        v += new Vector2(0.02f, 0.02f);
        v -= screenCenter;
        v = new Vector2(UI_PlayMenuController.ScreenToMenu(v.x), UI_PlayMenuController.ScreenToMenu(v.y));
        rectT[3].localPosition = v;
    }

    void Update()
    {
        // Skips updating while there is no player or no gun, leaving the pieces where they were.
        if (pController != null && pController.gun != null)
        {
            if (curMode == SightMode.Default)
            {
                SetAimT(pController.gun.curAimDisp_angle);
            }
        }
    }
}

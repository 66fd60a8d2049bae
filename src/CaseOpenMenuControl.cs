/*
 * Shows one inventory's name and colours on a menu and fades its background from opaque to clear
 * over fadeOutDuration seconds after each SetActive call. Awake publishes the component through
 * the static Instance. SetInventory fills the texts and images from PrefabContainer data,
 * SetActive restarts the fade clock, and Update computes the background alpha from that clock
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaseOpenMenuControl : MonoBehaviour
{

  public Text textInventoryName;
  public Image imgColorMain;
  public Image imgColor1;
  public Image imgColor11;
  public Image imgColor2;
  public Image background;

  public float fadeOutDuration;
  private float timeFixed;

  public static CaseOpenMenuControl Instance; 

  // Use this for initialization
  void Start()
  {

  }

  void Awake()
  {
    Instance = this;
  }

  public void OnExitClicked()
  {
    ArmoryController.Instance.StopSimulating();
  }

  public void SetInventory(int invNO)
  {
    var data = PrefabContainer.instance.GetInventoryData(invNO);

    textInventoryName.text = "" + data.name;

    imgColor11.color = imgColor1.color = imgColorMain.color = imgColor11.color = data.colorMain;
    imgColor2.color = data.color1;
    textInventoryName.color = data.colorText;

    var color = background.color;
    color.a = 1;
    background.color = color;
  }

  public void SetActive(bool isEnabled)
  {
    // Resets the fade start, and re-enables the background because Update disables it once a fade
    // ends.
    timeFixed = Time.time;
    background.enabled = true;
    gameObject.SetActive(isEnabled);
  }

  // Update is called once per frame
  void Update()
  {
    var timeFromStart = Time.time - timeFixed;

    // Example: with fadeOutDuration 2 and 0.5 s elapsed, alpha is 1 - 0.25 = 0.75. From 2 s on,
    // alpha stays 0 and the image is switched off.
    if (timeFromStart / fadeOutDuration < 1)
    {
      var color = background.color;
      color.a = 1 - (timeFromStart / fadeOutDuration);
      background.color = color;
    }
    else
    {
      var color = background.color;
      color.a = 0;
      background.color = color;

      background.enabled = false;
    }
  }
}

/*
 * Pops up a notice for a dropped coin, cartridge or case gift and closes itself timeDuration
 * seconds after Show. Show restarts the Animator, shows only the text and image panels that match
 * the gift type, and sets both canvas groups to alpha 0. Update calls Hide when time runs out, and
 * Hide runs the callback given to Show before the popup is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GiftDropPanel : MonoBehaviour
{
  public enum Type
  {
    Coin,
    Cartrige,
    Case
  }

  public GameObject background;
  public Text titleCase;
  public Text titleCoin;
  public Text titleCartrige;

  public GameObject panelTextCoin;
  public GameObject panelTextCartrige;
  public GameObject panelTextCase;

  public GameObject panelCoin;
  public GameObject panelCartrige;
  public GameObject panelCase;

  public GameObject caseProLogo;
  public GameObject caseArmyLogo;
  public GameObject caseRebelsLogo;
  public GameObject caseMercLogo;

  public GameObject panelText;
  public GameObject panelImage;

  public Type type;

  public delegate void OnEndAction();
  /// <summary>
  /// Starts as an empty delegate, so Hide has something to call even before Show is used.
  /// </summary>
  public event OnEndAction onEndAction = () => { };

  public float timeDuration;
  private float timeStarted;


  public void OnItemDropEvent()
  {
    Singleton<SoundManager>.Instance.PlaySound(Singleton<SoundStore>.Instance.bellSound1);
  }

  /// <summary>
  /// Values 1 to 4 pick one logo. Any other value leaves all four hidden.
  /// </summary>
  public void SetCaseType(int type)
  {
    caseProLogo.SetActive(false);
    caseArmyLogo.SetActive(false);
    caseRebelsLogo.SetActive(false);
    caseMercLogo.SetActive(false);

    if (type == 1)
    {
      caseProLogo.SetActive(true);
    }

    if (type == 2)
    {
      caseArmyLogo.SetActive(true);
    }

    if (type == 3)
    {
      caseRebelsLogo.SetActive(true);
    }

    if (type == 4)
    {
      caseMercLogo.SetActive(true);
    }
  }

  public void Show(OnEndAction action, Type type, string title)
  {
    gameObject.SetActive(true);
    background.SetActive(true);
    this.timeStarted = Time.time;
    this.type = type;
    // Plain assignment replaces any handler set by an earlier Show.
    this.onEndAction = action;

    // Removing the controller and assigning the same one again makes the Animator start over from
    // its default state, so each Show replays the animation.
    var animator = GetComponent<Animator>();
    var controller = animator.runtimeAnimatorController;
    animator.runtimeAnimatorController = null;
    animator.runtimeAnimatorController = controller;

    panelTextCartrige.SetActive(false);
    panelCartrige.SetActive(false);

    panelTextCoin.SetActive(false);
    panelCoin.SetActive(false);

    panelTextCase.SetActive(false);
    panelCase.SetActive(false);


    if (type == Type.Cartrige)
    {
      panelTextCartrige.SetActive(true);
      panelCartrige.SetActive(true);
      titleCartrige.text = title;
    }

    if (type == Type.Coin)
    {
      panelTextCoin.SetActive(true);
      panelCoin.SetActive(true);
      titleCoin.text = title;
    }

    if (type == Type.Case)
    {
      panelTextCase.SetActive(true);
      panelCase.SetActive(true);
      titleCase.text = title;
    }

    // Both groups start invisible on every Show.
    panelText.GetComponent<CanvasGroup>().alpha = 0;
    panelImage.GetComponent<CanvasGroup>().alpha = 0;
  }

  // Use this for initialization
  void Start()
  {

  }

  public void Hide()
  {
    // Show may have been given a null action.
    if (onEndAction != null)
    {
      onEndAction();
    }

    background.SetActive(false);
    gameObject.SetActive(false);
  }

  // Update is called once per frame
  void Update()
  {
    // Example: with timeDuration 3 and Show at 10 s, Hide runs on the first frame after 13 s. Hide
    // deactivates the object, so Update stops.
    if (Time.time - timeStarted > timeDuration)
    {
      Hide();
    }
  }
}

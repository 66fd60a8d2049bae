/*
 * Base class for store panels. Show activates the panel and the shared background, tells
 * TimerManager the store was opened, and then calls the OnShow hook. Hide deactivates both
 * objects. The price, config and video-ad hooks do nothing here and are overridden by subclasses.
 */
using UnityEngine;

public class StorePanelController : MonoBehaviour
{
  public GameObject panelBackGround;
  public GameObject cartrigeStotePanel;

  // Use this for initialization
  void Awake()
  {
  }

  void Start()
  {

  }

  public virtual void OnShow() { }

  public void Show()
  {
    gameObject.SetActive(true);
    panelBackGround.SetActive(true);
    Singleton<TimerManager>.Instance.OnClickShowStore();
    // Runs last, so subclasses see the panel already active.
    OnShow();
  }

  public void Hide()
  {
    gameObject.SetActive(false);
    panelBackGround.SetActive(false);
  }

  public virtual void OnGetPrices(InAppProductSuccessEvent e) { }
  public virtual void OnGetConfigs() { }
  public virtual void OnVideoAdsAvailable() { }
  public virtual void OnVideoAdsUnavailable() { }
  // Update is called once per frame
  void Update()
  {

  }
}

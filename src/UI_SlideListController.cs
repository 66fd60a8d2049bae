/*
 * Keeps a carousel of weapon slides. It is rebuilt from a weapon list with one slide per weapon.
 * Slides only advance forward to the next index. The slider controller drives it by calling
 * StartSliding, writing slideCoeff while the finger moves, and calling FinishSliding on release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UI_SlideListController : MonoBehaviour {

    PrefabContainer prefabContainer;
    public List<UI_SlideComponent> slidesList;
    public GameObject slideComponentPrefab;
    UI_SlideComponent curSlide;
    UI_SlideComponent nextSlide;
    [HideInInspector]
    public float slideCoeff;
    bool isSliding;
    float timeSlideFinished;
    public List<Weapon> listItem;
    [HideInInspector]
    public bool isReady = true;
    private void Awake() {
        if (!ApplicationController.isTestMode) {
            prefabContainer = PrefabContainer.instance;
        }
    }
    private void Start() {


    }
    public void StartSliding() {
        isSliding = true;
        // Wraps around: with three slides and the current index at 2, the next slide is index 0.
        // The swipe direction does not affect this choice.
        if (curSlide.index == slidesList.Count-1) {
            nextSlide = slidesList[0];
        } else {
            nextSlide = slidesList[curSlide.index + 1];
        }
        // Starts the fade-out of the current slide and the fade-in of the next; both follow the
        // shared slideCoeff that Update copies each frame.
        curSlide.StartFadeOut();
        nextSlide.StartFadeIn();
    }
    public void FinishSliding(bool isSwitched) {
        timeSlideFinished = Time.time;
        curSlide.FinishSliding(isSwitched);
        nextSlide.FinishSliding(isSwitched);
        // Only a committed switch makes the next slide current; otherwise the current slide stays.
        if (isSwitched) {
            curSlide = nextSlide;
        }
        isSliding = false;
    }
    public Weapon GetCurrentGun() {
        return curSlide.weapon;
    }
    public Weapon GetNextGun() {
        return nextSlide.weapon;
    }

    void ClearItems() {
        if (slidesList!=null) {
            for(int i=0; i<slidesList.Count;i++) {
                Destroy(slidesList[i].gameObject);
            }
            slidesList.Clear();
        }
    }
    
    int FindItem(int weaponNo) {
        for(int i=0; i< slidesList.Count; i++) {
            if(slidesList[i].weapon.weaponNO == weaponNo) {
                return i;
            }
        }
        return -1;
    }

    public void SetDeafultWeapon(int weaponNo) {
    }

    public Weapon GetWeaponItem(int weaponNo) {
        return slidesList[FindItem(weaponNo)].weapon;
    }

    public void CreateUpdateList(List<Weapon> list, int defaultItemNo) {

        ClearItems();
        for (int i = 0; i < list.Count; i++) {
            // Weapons with weaponNO of zero or below get no slide.
            if (list[i].weaponNO > 0) {
                GameObject slideItem;


                slideItem = Instantiate(slideComponentPrefab, slideComponentPrefab.transform.position, slideComponentPrefab.transform.rotation);

                // Setting parent keeps the world scale, so the prefab's local scale is restored
                // afterwards.
                slideItem.transform.parent = transform;
                slideItem.transform.localScale = slideComponentPrefab.transform.localScale;


                UI_SlideComponent slide = slideItem.GetComponent<UI_SlideComponent>();
                slide.weapon = list[i];
                Image image = slideItem.GetComponent<Image>();
                image.sprite = PrefabContainer.instance.GetWeaponIcon(list[i].weaponNO);


                slidesList.Add(slide);
                // Index equals the slide's position in slidesList, which StartSliding relies on to
                // find the next slide.
                slide.index = slidesList.Count - 1;
            }
        }
        // defaultItemNo must be the weaponNO of a slide added above.
        curSlide = slidesList[FindItem(defaultItemNo)];
        curSlide.Activate();
    }
    private void Update() {
        if (isSliding) {
            curSlide.slideCoeff = slideCoeff;
            nextSlide.slideCoeff = slideCoeff;
        } else {
            // For 0.3 s after a slide ends, isReady reports false.
            if(Time.time - timeSlideFinished < 0.3f) {
                isReady = false;
            } else {
                isReady = true;
            }
        }
    }
}

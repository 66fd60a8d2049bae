/*
 * Sends sounds to the current AudioSourceTracker. Awake gives each listed listener object a
 * tracker with sourceCount sources. Trackers report being enabled or disabled, which switches the
 * current tracker. For the MainCamera, this also toggles the manager's own AudioListener off or
 * on.
 */
using UnityEngine;
using System;

public class SoundManager : Singleton<SoundManager> {
    public GameObject currentListenerObj;
    private AudioSourceTracker curTracker;

    [Serializable]
    public class AudioListenerObject{
        public GameObject obj;
        public int sourceCount;

        [HideInInspector]
        public AudioSourceTracker tracker;
    }
    public AudioListenerObject[] audioListeners;
    public GameObject[] cameraList;

    void Awake () {
        curTracker = currentListenerObj.GetComponent<AudioSourceTracker>();
        foreach (var listener in audioListeners) {
            listener.obj.AddComponent<AudioSourceTracker>().AddAudioSources(listener.sourceCount);
        }


	}
    public void PlaySound(AudioClip clip){
        SoundClip _soundClip = new SoundClip();
        _soundClip.clip = clip;
        _soundClip.volume = 1;
        // A bare clip is wrapped at full volume.
        curTracker.Play(_soundClip);
        print(curTracker.gameObject.name);
    }
    public void PlaySound(SoundClip soundClip){
        curTracker.Play(soundClip);
        print(curTracker.gameObject.name);
    }

    void Start () {

    }

    public void OnCameraDisable(AudioSourceTracker tracker){
            // Sources that have played are left enabled, so those are the ones stopped.
            foreach (var source in tracker.audioSources) {
                if (source.enabled)
                source.Stop();

            }

            if (tracker.gameObject.tag == "MainCamera")
            GetComponent<AudioListener>().enabled = true;



            // Falls back to a tracker on the manager's own object, which must be there for
            // PlaySound to keep working.
            curTracker = GetComponent<AudioSourceTracker>();
    }

    public void OnCameraEnable(AudioSourceTracker tracker){
        curTracker = tracker;
        if (tracker.gameObject.tag == "MainCamera")
            GetComponent<AudioListener>().enabled = false;
    }
    void Update () {

    }
}

using UnityEngine;

/// <summary>
/// Pool of AudioSources on one camera; registers with SoundManager when enabled or disabled.
/// </summary>
public class AudioSourceTracker : MonoBehaviour {
    public AudioSource[] audioSources;
    private int curSourceIndex;

    public void AddAudioSources(int count){
        audioSources = new AudioSource[count];
        for (int i = 0; i < count; i++) {
            audioSources[i] = gameObject.AddComponent<AudioSource>();
            audioSources[i].enabled = false;
        }
    }
    void OnDisable(){
        Singleton<SoundManager>.Instance.OnCameraDisable(this);
    }
    void OnEnable(){
        Singleton<SoundManager>.Instance.OnCameraEnable(this);
    }
    public void Play(SoundClip clip){
        bool hasOne = false;
        // The first idle source takes the clip; sources still playing are left to finish.
        foreach (AudioSource _source in audioSources) {
            if (_source.isPlaying) {
                continue;
            } else {
                hasOne = true;
                _source.enabled = true;
                _source.clip = clip.clip;
                _source.Play();
                _source.volume = clip.volume;
                break;
                
            }
        }

        // When every source is playing, source 0 is restarted, so AddAudioSources must have made
        // at least one source.
        if (!hasOne) {
            audioSources[0].clip = clip.clip;
            audioSources[0].enabled = true;
            audioSources[0].Play();
            audioSources[0].volume = clip.volume;
        }

    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}

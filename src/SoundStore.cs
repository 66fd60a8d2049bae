/*
 * A singleton store of sound clips set in the inspector, with no logic of its own.
 */
using UnityEngine;

public class SoundStore : Singleton<SoundStore> {

    public SoundClip onFootStep ;
    public SoundClip onClickSound1;
    public SoundClip onClickSound2;
    public SoundClip onClickSound3;


	public SoundClip bellSound1;


	public SoundClip killerNearSound;

	public SoundClip[] playerDieSounds;
    public SoundClip playerKill;
    public SoundClip playerDeathHit;
	void Start () {

	}

	void Update () {

	}


}

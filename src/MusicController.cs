/*
 * Switches between two music sources, index 0 played by PlayMurmur and index 1 by PlayTribal.
 * Starting one stops the other, and the murmur plays on Start.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

    public static MusicController instance;
	public AudioSource[] musicASs;

	void Awake () {
		instance = this;
	}

	protected virtual void Start()
	{
		PlayMurmur();
	}

	protected virtual void PlayTrack(int index)
	{
		// Index of the other source: 0 gives 1 and 1 gives 0.
		int npIndex = index+1;
		if (npIndex == 2) {
			npIndex = 0;
		}

		// Start tracks
		if (index == 0)
		{
			// Source 0 starts at a random point in its clip; for example, 0.25 of a 120-second
			// clip is 30 s. Source 1 starts at 4.5 s.
			float startClip = Random.value;
			musicASs[index].time = startClip * musicASs[index].clip.length;
		}
		else
		{
			musicASs[index].time = 4.5f;
		}

		musicASs[npIndex].Stop ();
		musicASs[index].Play ();
	}

	public virtual void Mute()
	{
		foreach (AudioSource audioS in musicASs)
			audioS.mute = true;
	}

	public virtual void Unmute()
	{
		foreach (AudioSource audioS in musicASs)
			audioS.mute = false;
	}



    public void PlayTribal()
    {
        PlayTrack(1);
    }

    public void PlayMurmur()
    {
        PlayTrack(0);
    }
}

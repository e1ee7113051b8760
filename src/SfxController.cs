using UnityEngine;
using System.Collections.Generic;

public class SfxController : MonoBehaviour
{
    // This script creates a dictionary
    // of all of its AudioSources, called sfxDict,
    // accessed by their names.

    // Perfect for calling sound when
    // you want, with a simple script = )


    public static SfxController instance;

    //Optionally it creates a dictionary to refer to the sounds dynamically
    public Dictionary<string, AudioSource> innerDict;

    //this just creates a bool that lets us decide if we want
    //the dictionary to contain the clips name, or the game objects name
    public bool useGameObjectNames;

    /// <summary>
    /// Duplicate keys overwrite, so the last source found under a name wins. Without
    /// useGameObjectNames every source needs a clip assigned.
    /// </summary>
    void Awake()
    {
        instance = this;
        innerDict = new Dictionary<string, AudioSource>();
        //here we create the dictionary, fetching all the audio sources in this object and its children
        AudioSource[] audios = this.gameObject.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource source in audios)
        {
            //use the game object names for clips to play
            if(useGameObjectNames)
            {
                innerDict[source.gameObject.name] = source;
            } 
            else
            {
                //use the audio clip names for clips to play
                innerDict[source.clip.name] = source;
            }            
        }
    }

    /// <summary>
    /// Any sound first stops every playing source whose key contains "dance_", so only one dance
    /// tune sounds at a time. Unknown names only log a warning.
    /// </summary>
    public void PlaySound(string name, float pitchVariance=0)
    {
        if(innerDict.ContainsKey(name))
        {
            foreach (KeyValuePair<string, AudioSource> pair in innerDict)
            {
                // Stop dances
                if( pair.Key.Contains("dance_") && pair.Value.isPlaying)
                {
                    pair.Value.Stop();
                }
            }
            if (pitchVariance != 0)
            {
                // Pitch changes only when variance is non-zero, so a call with 0 keeps the pitch
                // the source last had. For example, 0.2 gives 0.8 to 1.2.
                innerDict[name].pitch = 1 + Random.Range(-pitchVariance, pitchVariance);
            }
            innerDict[name].Play();
        } else
        {
            Debug.LogWarning("No sound of name " + name + " exists");
        }
        
    }
    public void PlaySoundClick()
    {
        innerDict["effect_click"].Play();
    }
    public void PlaySoundOver()
    {
        innerDict["effect_over"].Play();
    }

    public void MuteAll()
    {
        foreach (AudioSource audioS in innerDict.Values)
            audioS.mute = true;
    }

    public void UnmuteAll()
    {
        foreach (AudioSource audioS in innerDict.Values)
            audioS.mute = false;
    }
}

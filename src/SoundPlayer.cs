/*
 * Global one-shot sound player that finds a clip by name in Clips and plays it through the
 * object's AudioSource. While the component is disabled, which TGUI uses to mute sounds, Play does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundPlayer : MonoBehaviour 
{
    public static SoundPlayer Instance;

    public AudioClip[] Clips;

    // Use this for initialization
	void Awake () 
    {
	    Instance = this;
	}

    private AudioClip GetClip(string name)
    {
        foreach (AudioClip acp in Clips)
        {
            if (acp.name == name)
            {
                return acp;
            }
        }

        // An unknown name returns null. When names repeat, the first clip in the array wins.
        return null;
    }

    public void Play(string name, float volume = 1f)
    {
        if (enabled == true)
        {
            AudioClip clip = GetClip(name);
            GetComponent<AudioSource>().PlayOneShot(clip, volume);
        }
    }
}

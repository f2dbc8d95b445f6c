using UnityEngine;

/// <summary>
/// Disabling this component also disables its AudioSource, muting the music.
/// </summary>
public class MusicPlayer : MonoBehaviour 
{
	public static MusicPlayer Instance;

    private AudioSource source;

	// Use this for initialization
	void Awake()
    {
        // The last instance to wake wins; there is no duplicate check.
        Instance = this;
        source = GetComponent<AudioSource>();
	}

    private void OnDisable()
    {
        source.enabled = false;
    }

    private void OnEnable()
    {
        source.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
	
	}
}

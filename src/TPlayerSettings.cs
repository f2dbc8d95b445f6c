/*
 * Persistent player settings backed by PlayerPrefs: the sound and music flags and the best score.
 * They are read in Awake unless DebugMode keeps the Inspector values. The static setters write
 * values back at once and raise change events. The setters act on whichever instance woke last.
 */
using UnityEngine;
using UnityEngine.UI;

public class TPlayerSettings : MonoBehaviour
{
    private static TPlayerSettings instance;

    public bool DebugMode;

    public bool SoundStatus;
    public bool MusicStatus;

    public int MaxScores;

    public static TPlayerSettings Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Empty default handlers let the events be raised without a null check.
    /// </summary>
    public event BoolEvent OnSoundChanged = delegate { };
    public event BoolEvent OnMusicChanged = delegate { };

	void Awake ()
    {
        instance = this;

        if (!DebugMode)
        {
		    Load();
        }
	}
	
	void Load()
	{
		// Missing keys default to on for sound and music and to 0 for the score.
		SoundStatus = (PlayerPrefs.GetInt("Sound", 1) == 1);
		MusicStatus = (PlayerPrefs.GetInt("Music", 1) == 1);
		MaxScores = PlayerPrefs.GetInt("scores", 0);
	}

    public static void SetSound(bool value)
    {
        instance.SetSoundStatus(value);
    }

    void SetSoundStatus(bool value)
    {
        // Stored as 1 or 0 and saved at once, before listeners hear of the change.
        PlayerPrefs.SetInt("Sound", value ? 1 : 0);
        PlayerPrefs.Save();
        OnSoundChanged(value);
    }

    public static void SetMusic(bool value)
    {
        instance.SetMusicStatus(value);
    }

    void SetMusicStatus(bool value)
    {
        PlayerPrefs.SetInt("Music", value ? 1 : 0);
        PlayerPrefs.Save();
        OnMusicChanged(value);
    }

    public static void SetScores(int scores)
    {
        // Only a higher score is saved, and MaxScores keeps the saved best.
        if (scores > instance.MaxScores)
        {
            instance.SetMaxScores(scores);
        }
    }

    void SetMaxScores(int scores)
    {
        // The cached best is updated too, so the next SetScores compares against it. For example,
        // with a best of 50, SetScores(70) saves 70 and a later 60 is ignored.
        MaxScores = scores;
        PlayerPrefs.SetInt("scores", scores);
        PlayerPrefs.Save();
    }
}

/*
 * Persistent screen switcher in which each direct child of Root is one UI state, and the active
 * child is the one named after the current state. Awake collects and hides the children, enters
 * StartState and enables the event system. After TTemplateManager's load delay calls LoadComplete,
 * handlers map session, win, lose and end events to state changes. With CustomUI set, only
 * StartState and CustomState can be entered. It also toggles sound and music and saves those
 * choices through TPlayerSettings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TGUI : MonoBehaviour 
{
    public bool DebugMode;

    public bool CustomUI;
    public GameObject EventSystem;
    public GameObject Root;

    public UnityEngine.UI.Text WinLabel;
    public UnityEngine.UI.Text LooseLabel;
    public UnityEngine.UI.Text EndLabel;

    private static TGUI instance;
    private string state = string.Empty;

    public string StartState = "Loading";
    public string CustomState = "Custom";
    
    private GameObject[] states;

    public static TGUI Instance
    {
        get { return instance; }
    }

    public string State
    {
        get { return state; }
    }

	void Awake () 
    {
        // A second TGUI destroys itself, so states and handlers belong to the first instance only.
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad (gameObject);

            instance = this;

            Init();
        }
	}

    void Init()
    {
       AssignStates();
       // Every state starts hidden, so nothing is visible before StartState is entered. With an
       // empty StartState, no state shows.
       DisableStates();

        if (StartState != string.Empty)
        {
            SetState(StartState);
        }

       EventSystem.SetActive(true);
    }

    public void LoadComplete()
    {
        // Handlers are attached only here, after the load delay, so game events raised earlier do
        // not change the screen.
        SetEventHandlers();
    }

    void SetEventHandlers()
    {
        // Subscribed just before TTemplateManager raises OnInitComplete, which happens right after
        // this call returns.
        TTemplateManager.Instance.OnInitComplete += HandleOnInitComplete;
        
        TEventManager.Instance.OnGameSessionStart += () =>
        {
            ChangeState("GameUI");
        };

        TEventManager.Instance.OnGameSessionPause += () =>
        {
            ChangeState("GameMenu");
        };

        TEventManager.Instance.OnGameSessionResume += () =>
        {
            ChangeState("GameUI");
        };

        TEventManager.Instance.OnGameSessionEnd += () =>
        {
            ChangeState("Menu");
        };

        TEventManager.Instance.OnWin += StartWin;

        TEventManager.Instance.OnLoose += StartLoose;

        TEventManager.Instance.OnEnd += StartEnd;
    }

    void StartWin(string value0, string value1)
    {
        ChangeState("Win");

        // An empty message keeps the label's previous text; value0 is not used.
        if (value1 != string.Empty)
        {
            WinLabel.text = value1;
        }
    }

    void StartLoose(string value0, string value1)
    {
        ChangeState("Loose");

        if (value1 != string.Empty)
        {
            LooseLabel.text = value1;
        }
    }

    void StartEnd(string value0, string value1)
    {
        ChangeState("End");

        if (value1 != string.Empty)
        {
            EndLabel.text = value1;
        }
    }

    void HandleOnInitComplete()
    {
        if (CustomUI)
        {
            // After loading, a custom UI moves to CustomState. Otherwise the menu opens only if
            // the game started on the Loading screen.
            SetState(CustomState);
        }
        else if (StartState == "Loading")
        {
            SetState("Menu");
        }
    }

    void AssignStates()
    {
        List<GameObject> statesList = new List<GameObject>();

        // Only direct children count as states, in hierarchy order; nested objects are ignored.
        for (int i = 0; i < Root.transform.childCount; i++)
        {
            Transform child = Root.transform.GetChild(i);
            statesList.Add(child.gameObject);
        }

        states = statesList.ToArray();
    }

    void DisableStates()
    {
        foreach (GameObject st in states)
        {
            st.SetActive(false);
        }
    }

   /// <summary>
   /// Static entry point for other scripts that needs a live instance. Asking for the current state
   /// again is skipped.
   /// </summary>
   public static void ChangeState(string newState)
    {
       if (instance.state != newState)
       {
           instance.SetState(newState);
       }
    }

    void SetState(string newState)
    {
        // With CustomUI set, built-in states are refused and the state stays unchanged. For
        // example, with StartState "Loading" and CustomState "Custom", ChangeState("Menu") does
        // nothing.
        if ((CustomUI) && (newState != StartState) && (newState != CustomState))
        {
            return;
        }

        state = newState;

        if (DebugMode)
        {
            Debug.Log (name + ": " + "Change state to '" + newState + "'");
        }

        // A name matching no child hides every state, and two children with that name are both
        // shown.
        foreach (GameObject st in states)
        {
            st.SetActive(st.name == newState);
        }
	}

    public void SetSoundOff()
    {
        // A disabled SoundPlayer ignores Play calls. The choice is then saved and OnSoundChanged
        // is raised.
        SoundPlayer.Instance.enabled = false;
        TPlayerSettings.SetSound(false);
    }

    public void SetMusicOff()
    {
        // Disabling MusicPlayer turns off its AudioSource through its OnDisable.
        MusicPlayer.Instance.enabled = false;
        TPlayerSettings.SetMusic(false);
    }

    public void SetSoundOn()
    {
        SoundPlayer.Instance.enabled = true;
        TPlayerSettings.SetSound(true);
    }

    public void SetMusicOn()
    {
        MusicPlayer.Instance.enabled = true;
        TPlayerSettings.SetMusic(true);
    }
}

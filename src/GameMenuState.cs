using UnityEngine;

/// <summary>
/// Button handlers of the pause screen.
/// </summary>
public class GameMenuState : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBackClick()
    {
        // The end handler in TGUI switches the UI back to the main menu.
        TEventManager.GameSessionEnd();
    }

    public void OnResumeClick()
    {
        TEventManager.GameSessionResume();
    }

    public void OnRestartClick()
    {
        TEventManager.ButtonClick("Restart");
        // Switches the UI directly without raising a session event.
        TGUI.ChangeState("GameUI");
    }
}

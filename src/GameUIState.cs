using UnityEngine;

public class GameUIState : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// TGUI reacts by showing the GameMenu screen.
    /// </summary>
    public void OnPauseClick()
    {
        TEventManager.GameSessionPause();
    }
}

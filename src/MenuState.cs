using UnityEngine;

public class MenuState : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// TGUI reacts by showing the GameUI screen.
    /// </summary>
    public void OnPlayClick()
    {
        TEventManager.GameSessionStart();
    }
}

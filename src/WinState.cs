using UnityEngine;

public class WinState : MonoBehaviour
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
    /// Bound to a button but currently does nothing.
    /// </summary>
    public void OnNextLevelClick()
    {
    }
}

using UnityEngine;

/// <summary>
/// Persistent event hub: game code raises session, button and result events through the static
/// methods, and the UI and the level subscribe to them on Instance.
/// </summary>
public class TEventManager : MonoBehaviour {

	public static TEventManager Instance;

	public event EmptyEvent OnGameSessionStart = delegate { };
	public event EmptyEvent OnGameSessionPause = delegate { };
	public event EmptyEvent OnGameSessionResume = delegate { };
	public event EmptyEvent OnGameSessionEnd = delegate { };

	public event StrEvent OnButtonClick = delegate { };
	public event StrEvent OnSceneStart = delegate { };

	public event StrStrEvent OnWin = delegate { };
	public event StrStrEvent OnLoose = delegate { };
	public event StrStrEvent OnEnd = delegate { };

	void Awake()
	{
		// A second copy, brought by a level reload, destroys itself so the handlers stay on the first.
		if(Instance)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);

			Instance = this;
		}
	}

	public static void GameSessionStart()
	{
		Instance.OnGameSessionStart();
	}

	public static void GameSessionPause()
	{
		Instance.OnGameSessionPause();
	}

	public static void GameSessionResume()
	{
		Instance.OnGameSessionResume();
	}

	public static void GameSessionEnd()
	{
		Instance.OnGameSessionEnd();
	}

	public static void ButtonClick(string value)
	{
		Instance.OnButtonClick(value);
	}

	public static void Loose(string level, string text)
	{
		Instance.OnLoose(level, text);
	}

	public static void SceneStart(string level)
	{
		Instance.OnSceneStart(level);
	}
}

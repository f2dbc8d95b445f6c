/*
 * Persistent start-up sequencer whose Awake starts a coroutine that waits LoadTime seconds. It
 * then lets TGUI attach its handlers, raises OnInitComplete and marks InitCompleted. Next it shows
 * BannerObject only for the Banner payment type and reports the scene start with the loaded
 * level's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TTemplateManager : MonoBehaviour {

	public static TTemplateManager Instance;

    public float LoadTime;
    public GameObject BannerObject;

    public bool InitCompleted;

    public event EmptyEvent OnInitComplete = delegate { };

	void Awake()
	{
        if(Instance)
        {
	        Destroy(gameObject);
	    }
	    else
	    {
	        DontDestroyOnLoad(gameObject);
			
		    Instance = this;
	        StartCoroutine("Init");
	    }
	}

    IEnumerator Init()
    {
        yield return new WaitForSeconds(LoadTime);

        // Must run before OnInitComplete, so that TGUI's handler is subscribed when the event
        // fires.
        TGUI.Instance.LoadComplete();
        OnInitComplete();

        InitCompleted = true;

        BannerObject.SetActive(TAppSettings.Instance.Payment == PaymentType.Banner);

        TEventManager.SceneStart(Application.loadedLevelName);
    }

	void Start ()
	{
	
	}
}

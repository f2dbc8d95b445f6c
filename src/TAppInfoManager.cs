/*
 * Persistent lookup of the TAppInfo components found on child objects once, in Awake. Both public
 * getters match the target from TAppSettings. GetCurrentInfo uses its payment type, and
 * GetAnotherPaymentInfo uses the payment type it is given.
 */
using UnityEngine;

public class TAppInfoManager : MonoBehaviour
{
    public static TAppInfoManager Instance;

    public bool DebugMode;

    private TAppInfo[] info;

	void Awake()
	{
        // A duplicate manager destroys itself, so the first one's list is kept.
        if(Instance)
        {
	        Destroy(gameObject);
	    }
	    else
	    {
	        DontDestroyOnLoad(gameObject);
			
		    Instance = this;

            Init();
	    }
	}
	
	void Init()
	{
        info = GetComponentsInChildren<TAppInfo>();

        if (DebugMode)
        {
            Debug.Log(name + ": " + "Loaded info: " + info.Length);
        }
	}

    TAppInfo GetInfo(TargetType target, PaymentType payment)
    {
        // Linear search that returns the first match. With two entries for the same pair, the
        // earlier one in hierarchy order wins; no match gives null.
        foreach (TAppInfo inf in info)
        {
            if ((inf.Target == target)&&(inf.Payment == payment))
            {
                return inf;
            }
        }

        return null;
    }

    public TAppInfo GetCurrentInfo()
    {
        // Needs TAppSettings.Instance to be set, which happens in that component's Awake.
        return GetInfo(TAppSettings.Instance.Target, TAppSettings.Instance.Payment);
    }

    public TAppInfo GetAnotherPaymentInfo(PaymentType payment)
    {
        return GetInfo(TAppSettings.Instance.Target, payment);
    }
}

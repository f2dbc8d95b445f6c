/*
 * Shows a button that opens the paid version's link. The button stays only in the banner payment
 * mode, and only when a Paid entry with a non-empty link exists for the same target. Otherwise it
 * hides its object at start.
 */
using UnityEngine;

public class DisableAdsInterface : MonoBehaviour
{
    public string Link;

	void Start()
	{
		if (TAppSettings.Instance.Payment == PaymentType.Banner)
		{
            TAppInfo info = TAppInfoManager.Instance.GetAnotherPaymentInfo(PaymentType.Paid);

		    if (info != null)
		    {
		        Link = info.link;

                if (Link == string.Empty)
		        {
		            gameObject.SetActive(false);
		        }
		    }
		    else
		    {
		        gameObject.SetActive(false);
		    }
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

    public void Click()
    {
        Application.OpenURL(Link);
    }
}

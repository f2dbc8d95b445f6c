/*
 * Rate-us button that opens the link of the entry matching the current target and payment type. It
 * hides itself when no such entry or link exists, and once it has been clicked.
 */
using UnityEngine;

public class RateUsInterface : MonoBehaviour
{
    public string Link;

    void Start()
    {
        TAppInfo info = TAppInfoManager.Instance.GetCurrentInfo();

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

    public void Click()
    {
        Application.OpenURL(Link);

        // Hides itself after opening the link; the click is not stored anywhere.
        gameObject.SetActive(false);
    }
}

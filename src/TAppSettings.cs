/*
 * Holds the build's target store and payment type for other scripts. The last object to wake
 * becomes Instance.
 */
using UnityEngine;

public class TAppSettings : MonoBehaviour
{
    private static TAppSettings instance;

    public PaymentType Payment;
    public TargetType Target;

    public static TAppSettings Instance
    {
        get { return instance; }
    }

    void Awake ()
    {
        instance = this;
    }
}

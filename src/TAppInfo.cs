/*
 * Store and payment descriptors. Each TAppInfo pairs a target store and a payment type with a
 * link, and TAppInfoManager finds an entry by that pair.
 */
using UnityEngine;

public enum TargetType
{
  None,
  GooglePlay,
  Amazon,
  GetJar,
  Samsung,
  Yandex
}

public enum PaymentType
{
    Free, //Бесплатное
    Banner, //Родительский АдМоб
    Paid //Платное
}

public delegate void BoolEvent(bool value);

public class TAppInfo : MonoBehaviour
{
    public TargetType Target;

    public PaymentType Payment;

    public string link;

	void Start () {
	
	}
	
	void Update ()
    {
	
	}
}

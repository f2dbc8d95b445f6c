/*
 * Keeps one persistent ad object that shows a banner and, optionally, an interstitial through the
 * Google Mobile Ads API. Start lifts the UI root above the banner and loads the first
 * interstitial. It then starts a coroutine that rebuilds the banner every StandardInterval
 * seconds. When InterstitialByRequest is false, a second coroutine shows the interstitial every
 * InterstitialInterval seconds. Closing an interstitial loads a new one, and every request is
 * built by GetRequest.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using System;

public class AdMobBanner : MonoBehaviour
{
    public static AdMobBanner Instance;

    public RectTransform UIRoot;

    public float BannerSize;

    public bool TestMode;

    //Настройки
    public int StandardInterval = 30;
    public string AndroidTestDeviceID = string.Empty;
    public string AndroidBannerID = string.Empty;
    public string AndroidInterstitialID = string.Empty;

    public bool ShowInterstitial = true;
    public bool InterstitialByRequest = true;
    public int InterstitialInterval = 120;

    public AdPosition AdPos;

    private BannerView bannerView;
    private InterstitialAd interstitial;

    void Awake()
    {
        // A second copy, for example from a reloaded scene, destroys itself, so only the first
        // instance runs the coroutines and owns the ads.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void SetRoot()
    {
        if (UIRoot)
        {
            // Leaves BannerSize units free below the UI root. For example, BannerSize 100 gives
            // offsetMin (0, 100).
            UIRoot.offsetMin = new Vector2(0, BannerSize);
        }
    }

    // Use this for initialization
    void Start()
    {
        SetRoot();

        if (ShowInterstitial)
        {

            // The first interstitial starts loading here, before any Show call made by request or
            // by the timer.
            RequestInterstitialBanner();

            if (!InterstitialByRequest)
            {
                StartCoroutine("CoInterstitialBanner");
            }
        }

        StartCoroutine("CoStandardBanner");
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CoStandardBanner()
    {
        while (true)
        {

            // Each pass builds a new banner. With the default interval of 30, that is two requests
            // a minute.
            RequestStandardBanner();

            yield return new WaitForSeconds(StandardInterval);
        }
    }

    IEnumerator CoInterstitialBanner()
    { 
        while (true)
        {
            ShowInterstitialBanner();

            yield return new WaitForSeconds(InterstitialInterval);
        }
    }

    void RequestStandardBanner()
    {
        if (bannerView != null)
        {
            // The old view is destroyed first so that only one banner view exists at a time.
            bannerView.Destroy();
        }

        string adUnitId = AndroidBannerID;

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPos);

        AdRequest request = GetRequest();

        bannerView.LoadAd(request);
    }

    void RequestInterstitialBanner()
    {
        if (interstitial != null)
        {
            // The previous interstitial is released before its replacement is created.
            interstitial.Destroy();
        }

        string adUnitId = AndroidInterstitialID;

        interstitial = new InterstitialAd(adUnitId);

        // One handler for each interstitial, however often it is shown.
        interstitial.AdClosed += delegate(object sender, EventArgs e)
        {
            // Each close builds a new ad, and that ad gets its own handler.
            RequestInterstitialBanner();
        };

        AdRequest request = GetRequest();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    AdRequest GetRequest()
    {
        if (TestMode)
        {
            // In TestMode the request names AndroidTestDeviceID as a test device.
            return new AdRequest.Builder().AddTestDevice(AndroidTestDeviceID).Build();
        }
        else
        {
            return new AdRequest.Builder().Build();
        }
    }

    /// <summary>
    /// Shows the loaded interstitial; closing it loads the next one.
    /// </summary>
    public void ShowInterstitialBanner()
    {
        // Does nothing while ShowInterstitial is false or before Start has created the ad.
        if (ShowInterstitial)
        {
            if (interstitial != null)
            {
                interstitial.Show();
            }
        }
    }
}

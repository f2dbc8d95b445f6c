// Stand-in for the mobile-ads service: it serves no ad and prints what the game asks of it. With
// no viewer an interstitial closes as soon as it is shown, at the end of that frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        internal string TestDevice;

        public class Builder
        {
            private string testDevice;

            public Builder AddTestDevice(string deviceId)
            {
                testDevice = deviceId;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest { TestDevice = testDevice };
            }
        }

        public override string ToString()
        {
            return TestDevice == null ? string.Empty : " for test device " + TestDevice;
        }
    }

    public class BannerView
    {
        private readonly string unit;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Host.Print("banner " + unit + " loaded at " + position + request);
        }

        public void Destroy()
        {
            Host.Print("banner " + unit + " destroyed");
        }
    }

    public class InterstitialAd
    {
        private readonly string unit;

        public event EventHandler<EventArgs> AdClosed = delegate { };

        public InterstitialAd(string adUnitId)
        {
            unit = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Host.Print("interstitial " + unit + " loaded" + request);
        }

        public void Show()
        {
            Host.Print("interstitial " + unit + " shown");
            Host.Later(() => AdClosed(this, EventArgs.Empty));
        }

        public void Destroy()
        {
            Host.Print("interstitial " + unit + " destroyed");
        }
    }
}

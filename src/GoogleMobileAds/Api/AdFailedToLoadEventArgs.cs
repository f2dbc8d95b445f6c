using System;

namespace GoogleMobileAds.Api
{
    // Indicates that the ad could not be received.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // Constructs a new "ad failed to load" event argument.
        public AdFailedToLoadEventArgs()
        {
        }

        /// <summary>
        /// Describes why the ad failed to load.
        /// </summary>
        public string Message { get; set; }
    }
}

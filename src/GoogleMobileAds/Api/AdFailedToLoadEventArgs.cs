using System;

namespace GoogleMobileAds.Api
{
    // Event args passed in when an ad fails to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Failure reason from the ad network; AdvertsPlugin only logs it.
        /// </summary>
        public string Message { get; set; }
    }
}

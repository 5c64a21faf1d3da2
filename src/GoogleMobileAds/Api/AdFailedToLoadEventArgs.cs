using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Carries the failure text to handlers of a failed ad load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}

// Stand-in for the Google Mobile Ads Unity plugin (v3): the event arguments its ads raise.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }
}

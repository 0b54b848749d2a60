// Stand-in for the Google Mobile Ads Unity plugin (v3): InterstitialAd, loading and playing through its events.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private readonly Queue<Action> events = AdsStandIn.NewQueue();
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// The request is ignored: success or failure comes from AdsStandIn.LoadFails, not from the
        /// ad network.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (AdsStandIn.LoadFails)
            {
                UnityEngine.Debug.Log("Interstitial " + adUnitId + " failed to load: " + AdsStandIn.FailureMessage);
                events.Enqueue(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = AdsStandIn.FailureMessage }));
                return;
            }
            events.Enqueue(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            loaded = false;
            events.Clear();
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            events.Enqueue(() => OnAdOpening?.Invoke(this, EventArgs.Empty));
            events.Enqueue(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}

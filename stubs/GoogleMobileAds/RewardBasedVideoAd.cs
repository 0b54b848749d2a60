// Stand-in for the Google Mobile Ads Unity plugin (v3): RewardBasedVideoAd, the one rewarded video, loading and playing through its events.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;

        private readonly Queue<Action> events = AdsStandIn.NewQueue();
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        internal static void Unload()
        {
            instance = null;
        }

        /// <summary>
        /// Request and ad unit ID are ignored; AdsStandIn.LoadFails alone decides the outcome.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (AdsStandIn.LoadFails)
            {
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

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            events.Enqueue(() => OnAdOpening?.Invoke(this, EventArgs.Empty));
            events.Enqueue(() => OnAdStarted?.Invoke(this, EventArgs.Empty));
            // The reward always comes here, empty of type and amount; the plugin rewards only a
            // video watched to the end.
            events.Enqueue(() => OnAdRewarded?.Invoke(this, new Reward()));
            events.Enqueue(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}

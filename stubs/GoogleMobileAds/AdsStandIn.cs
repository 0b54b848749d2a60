// Stand-in for the Google Mobile Ads Unity plugin (v3): the switch a test sets, and the frames on which ad events arrive.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ads load on the frame after LoadAd and play one event a frame after Show. A test sets
    /// LoadFails to make every following load fail with FailureMessage; Engine.Reset clears it.
    /// </summary>
    public static class AdsStandIn
    {
        public static bool LoadFails;
        public const string FailureMessage = "No fill";

        private static readonly List<Queue<Action>> queues = new List<Queue<Action>>();

        static AdsStandIn()
        {
            Engine.FrameStarted += RaiseDue;
            Engine.Resetting += Clear;
        }

        internal static Queue<Action> NewQueue()
        {
            Queue<Action> q = new Queue<Action>();
            queues.Add(q);
            return q;
        }

        private static void RaiseDue()
        {
            foreach (Queue<Action> q in queues.ToArray())
            {
                if (q.Count > 0)
                {
                    Raise(q.Dequeue());
                }
            }
        }

        private static void Raise(Action ev)
        {
            try
            {
                ev();
            }
            catch (Exception e)
            {
                Engine.ReportException(e, null);
            }
        }

        private static void Clear()
        {
            LoadFails = false;
            foreach (Queue<Action> q in queues)
            {
                q.Clear();
            }
            queues.Clear();
            RewardBasedVideoAd.Unload();
        }
    }
}

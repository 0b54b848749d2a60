// Stand-in for Google Play Games: the one signed-in player, achievements and saved games kept in memory, and the calls a test makes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// Sign-in is refused unless a test calls AllowSignIn first. Answers come on the next frame.
    /// While signed in, reported achievements, increments and saved games are kept here for a
    /// test to read. Engine.Reset signs out and forgets everything.
    /// </summary>
    public static class PlayGamesStandIn
    {
        private static string allowedUserName;
        private static readonly Queue<Action> answers = new Queue<Action>();

        public static readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();
        public static readonly Dictionary<string, int> IncrementedSteps = new Dictionary<string, int>();
        public static readonly Dictionary<string, byte[]> SavedGames = new Dictionary<string, byte[]>();

        internal static readonly LocalUser User = new LocalUser();

        static PlayGamesStandIn()
        {
            Engine.FrameStarted += AnswerDue;
            Engine.Resetting += Clear;
        }

        public static void AllowSignIn(string userName)
        {
            allowedUserName = userName;
        }

        public static bool SignedIn
        {
            get { return User.authenticated; }
        }

        internal static void Later(Action answer)
        {
            answers.Enqueue(answer);
        }

        internal static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = User.authenticated;
            if (ok)
            {
                ReportedProgress[achievementID] = progress;
            }
            Later(() => callback?.Invoke(ok));
        }

        internal static void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            bool ok = User.authenticated;
            if (ok)
            {
                int now;
                IncrementedSteps.TryGetValue(achievementID, out now);
                IncrementedSteps[achievementID] = now + steps;
            }
            Later(() => callback?.Invoke(ok));
        }

        internal static void ShowAchievementsUI()
        {
            Debug.Log("Play Games achievements UI" + (User.authenticated ? "" : ": not signed in"));
        }

        private static void AnswerDue()
        {
            int due = answers.Count;
            for (int i = 0; i < due; i++)
            {
                Action answer = answers.Dequeue();
                try
                {
                    answer();
                }
                catch (Exception e)
                {
                    Engine.ReportException(e, null);
                }
            }
        }

        private static void Clear()
        {
            allowedUserName = null;
            answers.Clear();
            ReportedProgress.Clear();
            IncrementedSteps.Clear();
            SavedGames.Clear();
            User.SignOut();
        }

        internal class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string userName { get; private set; } = string.Empty;

            /// <summary>
            /// No sign-in flow runs: the name allowed when Authenticate is called decides the
            /// answer, given on a later frame, even if AllowSignIn changes meanwhile.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                string name = allowedUserName;
                Later(() =>
                {
                    if (name != null)
                    {
                        authenticated = true;
                        userName = name;
                    }
                    callback?.Invoke(name != null);
                });
            }

            internal void SignOut()
            {
                authenticated = false;
                userName = string.Empty;
            }
        }
    }
}

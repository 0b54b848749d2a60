// Stand-in for Unity's social API (UnityEngine.Social): its calls go to the Play Games sign-in stand-in.
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser
        {
            get { return PlayGamesStandIn.User; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            PlayGamesStandIn.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            PlayGamesStandIn.ShowAchievementsUI();
        }
    }
}

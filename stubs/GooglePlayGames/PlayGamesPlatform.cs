// Stand-in for Google Play Games: PlayGamesPlatform, answering through the sign-in stand-in.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;
        private static PlayGamesClientConfiguration configuration;
        private readonly SavedGameClient savedGames = new SavedGameClient();

        static PlayGamesPlatform()
        {
            Engine.Resetting += Deactivate;
        }

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    Debug.Log("PlayGamesPlatform.Instance used before Activate: activating with the default configuration");
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            configuration = config;
        }

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("PlayGamesPlatform activated" + (configuration.SavedGamesEnabled ? " with saved games" : ""));
            // Social.Active is left as it was; the plugin's Activate makes this platform
            // Social.Active.
            instance = new PlayGamesPlatform();
            return instance;
        }

        private static void Deactivate()
        {
            instance = null;
            configuration = default(PlayGamesClientConfiguration);
        }

        internal static bool SavedGamesEnabled
        {
            get { return configuration.SavedGamesEnabled; }
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGames; }
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            PlayGamesStandIn.IncrementAchievement(achievementID, steps, callback);
        }
    }
}

// Stand-in for Google Play Games: the client configuration, of which only the saved-games switch is kept.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        internal bool SavedGamesEnabled;

        public class Builder
        {
            private bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { SavedGamesEnabled = savedGames };
            }
        }
    }

    public enum DataSource
    {
        ReadCacheOrNetwork
    }
}

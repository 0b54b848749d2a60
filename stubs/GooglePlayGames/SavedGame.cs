// Stand-in for Google Play Games: saved games, kept in memory by the sign-in stand-in and open only to a signed-in player with saved games enabled.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        /// <summary>
        /// The builder keeps no description, played time or cover image, so every update is empty
        /// and CommitUpdate ignores it.
        /// </summary>
        public class Builder
        {
            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    internal class SavedGameClient : ISavedGameClient
    {
        private class Metadata : ISavedGameMetadata
        {
            public bool IsOpen { get; set; }
            public string Filename { get; set; }
        }

        private static SavedGameRequestStatus Refusal()
        {
            if (!PlayGamesStandIn.SignedIn)
            {
                return SavedGameRequestStatus.AuthenticationError;
            }
            if (!PlayGamesPlatform.SavedGamesEnabled)
            {
                return SavedGameRequestStatus.InternalError;
            }
            return SavedGameRequestStatus.Success;
        }

        /// <summary>
        /// Source and strategy are ignored: there is only one stored copy per name, so no conflict
        /// ever arises.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = Refusal();
            ISavedGameMetadata opened = status == SavedGameRequestStatus.Success ? new Metadata { IsOpen = true, Filename = filename } : null;
            PlayGamesStandIn.Later(() => callback(status, opened));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            SavedGameRequestStatus status = Refusal();
            if (status == SavedGameRequestStatus.Success && (metadata == null || !metadata.IsOpen))
            {
                status = SavedGameRequestStatus.BadInputError;
            }
            byte[] data = null;
            if (status == SavedGameRequestStatus.Success && !PlayGamesStandIn.SavedGames.TryGetValue(metadata.Filename, out data))
            {
                data = new byte[0];
            }
            PlayGamesStandIn.Later(() => completedCallback(status, data));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = Refusal();
            if (status == SavedGameRequestStatus.Success && (metadata == null || !metadata.IsOpen || updatedBinaryData == null))
            {
                status = SavedGameRequestStatus.BadInputError;
            }
            ISavedGameMetadata committed = null;
            if (status == SavedGameRequestStatus.Success)
            {
                PlayGamesStandIn.SavedGames[metadata.Filename] = (byte[])updatedBinaryData.Clone();
                committed = new Metadata { IsOpen = false, Filename = metadata.Filename };
            }
            PlayGamesStandIn.Later(() => callback(status, committed));
        }
    }
}

// Stand-in for the Google Play Games plugin: saved games are kept as files in a folder of this
// machine (SavedGames under Application.persistentDataPath).
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;
        private readonly ISavedGameClient savedGame = new FolderSavedGameClient();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
        public ISavedGameClient SavedGame { get { return savedGame; } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }
        /// <summary>
        /// Unlike the plugin, Activate does not make this the active Social platform, and saved
        /// games work without any sign-in.
        /// </summary>
        public static PlayGamesPlatform Activate() { return Instance; }

        private class Metadata : ISavedGameMetadata
        {
            public string Filename;
            public TimeSpan TotalTimePlayed { get; set; }
        }

        private class FolderSavedGameClient : ISavedGameClient
        {
            private static string PathOf(string name)
            {
                string dir = Path.Combine(Application.persistentDataPath, "SavedGames");
                Directory.CreateDirectory(dir);
                return Path.Combine(dir, name);
            }

            /// <summary>
            /// The data source and conflict strategy are ignored, and the callback always gets
            /// Success before this returns, while the real client goes through Play Games services
            /// and can report errors.
            /// </summary>
            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
                Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                string time = PathOf(filename + ".time");
                double minutes = File.Exists(time) ? double.Parse(File.ReadAllText(time), System.Globalization.CultureInfo.InvariantCulture) : 0;
                callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename, TotalTimePlayed = TimeSpan.FromMinutes(minutes) });
            }

            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
            {
                string path = PathOf(((Metadata)metadata).Filename);
                completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
            }

            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
                Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                Metadata m = (Metadata)metadata;
                File.WriteAllBytes(PathOf(m.Filename), updatedBinaryData);
                // Only the played time is kept; unlike the plugin, which stores the description
                // with the save, this drops any description on the update.
                m.TotalTimePlayed = updateForMetadata.PlayedTime;
                File.WriteAllText(PathOf(m.Filename + ".time"), m.TotalTimePlayed.TotalMinutes.ToString(System.Globalization.CultureInfo.InvariantCulture));
                callback(SavedGameRequestStatus.Success, m);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    public interface ISavedGameMetadata
    {
        TimeSpan TotalTimePlayed { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    public struct SavedGameMetadataUpdate
    {
        public TimeSpan PlayedTime { get; private set; }
        public string Description { get; private set; }

        public class Builder
        {
            private SavedGameMetadataUpdate update;
            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { update.PlayedTime = newPlayedTime; return this; }
            public Builder WithUpdatedDescription(string description) { update.Description = description; return this; }
            public SavedGameMetadataUpdate Build() { return update; }
        }
    }
}

using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The interface to access saved game functionality.
    /// </summary>
    public interface ISavedGameClient
    {
        /// <summary>
        /// Opens a saved game with automatic conflict resolution.
        /// This method will always succeed unless there is an error
        /// or the saved game does not exist.
        /// </summary>
        /// <param name="filename">filename of the saved game to open.</param>
        /// <param name="source">where to load the saved game from.</param>
        /// <param name="resolutionStrategy">strategy to use for conflict resolution.</param>
        /// <param name="callback">Callback invoked after opening.</param>
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Opens a saved game with manual conflict resolution.
        /// </summary>
        /// <param name="filename">filename of the saved game to open.</param>
        /// <param name="source">where to load the saved game from.</param>
        /// <param name="prefetchDataOnConflict">If set to <c>true</c> conflicts will always include
        /// data</param>
        /// <param name="conflictCallback">callback invoked if/when there is a conflict on open.
        /// </param>
        /// <param name="completedCallback">callback invoked after opening.</param>
        void OpenWithManualConflictResolution(string filename, DataSource source,
            bool prefetchDataOnConflict, ConflictCallback conflictCallback,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        /// <summary>
        /// Reads bytes from a the data associated with a saved game.
        /// </summary>
        /// <param name="metadata">Metadata for game being opened.</param>
        /// <param name="completedCallback">Callback invoked after read or failure.</param>
        void ReadBinaryData(ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// Shows a prompt to the user to select a saved game.
        /// </summary>
        /// <param name="uiTitle">The title of the UI.</param>
        /// <param name="maxDisplayedSavedGames">The max number for games to display.</param>
        /// <param name="showCreateSaveUI">Whether or not to display the UI for making a new save.
        /// </param>
        /// <param name="showDeleteSaveUI">Whether or not to display the UI for deleting a save.
        /// </param>
        /// <param name="callback">Called with the selected game.</param>
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames,
            bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Commits an update to a saved game.
        /// </summary>
        /// <param name="metadata">Metadata to update for previously opened saved game.</param>
        /// <param name="updateForMetadata">Updated metadata.</param>
        /// <param name="updatedBinaryData">Updated binary data.</param>
        /// <param name="callback">Callback invoked with updated metadata or error code.</param>
        void CommitUpdate(ISavedGameMetadata metadata,
            SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Fetches all saved games.
        /// </summary>
        /// <param name="source">Whether to load from cache or from the network.</param>
        /// <param name="callback">Callback invoked with list of saved games or error code.
        /// </param>
        void FetchAllSavedGames(DataSource source,
            Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);


        /// <summary>
        /// Deletes the specified saved game.
        /// </summary>
        /// <param name="metadata">Metadata for game to delete.</param>
        void Delete(ISavedGameMetadata metadata);
    }
}

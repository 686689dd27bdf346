namespace GooglePlayGames.BasicApi.SavedGame
{
    using GooglePlayGames.BasicApi.SavedGame;

    /// The interface used to provide feedback after resolving conflicts.
    public interface IConflictResolver
    {
        /// <summary>
        /// Choose metadata for given name and data.
        /// If called from ConflictCallback from Manual Resolution, this method
        /// will finish resolving the conflict between two different sets of data, so no further
        /// action is required. When called directly after OpenWithAutomaticConflictResolution
        /// or OpenWithManualConflictResolution,
        /// resulting UI callbacks should be handled manually.
        /// </summary>
        /// <returns>The metadata.</returns>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
        /// <summary>
        /// Resolves the conflict with the given name and data, overriding the chosen metadata with
        /// the selected update.
        /// If called from ConflictCallback from Manual Resolution, this method
        /// will finish resolving the conflict between two different sets of data, so no further
        /// action is required. When called directly after OpenWithAutomaticConflictResolution
        /// or OpenWithManualConflictResolution, resulting UI callbacks should be handled
        /// manually.
        /// </summary>
        /// <returns>The conflict.</returns>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        /// <param name="metadataUpdate">Metadata update.</param>
        /// <param name="updatedData">Updated data.</param>
        void ResolveConflict(ISavedGameMetadata chosenMetadata, SavedGameMetadataUpdate metadataUpdate,
            byte[] updatedData);
    }
}

/*
 * Delegate given a resolver plus the original and unmerged metadata, each with its data.
 */
namespace GooglePlayGames.BasicApi.SavedGame {
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original,
        byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}

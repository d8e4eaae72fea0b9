namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Conflict callback should resolve the conflict by calling
    /// <see cref="IConflictResolver.ChooseMetadata"/> with
    /// judgment on the conflict between the two metadata.
    /// </summary>
    public delegate void ConflictCallback(
        IConflictResolver resolver,
        ISavedGameMetadata original,
        byte[] originalData,
        ISavedGameMetadata unmerged,
        byte[] unmergedData);

    /// <summary>
    /// Conflict resolution strategies typically available in this
    /// package.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Chooses the side whose metadata has the greater TotalTimePlayed.
        /// </summary>
        UseLongestPlaytime,
        /// <summary>
        /// Chooses the original metadata and data passed to ConflictCallback.
        /// </summary>
        UseOriginal,
        /// <summary>
        /// Chooses the unmerged metadata and data passed to ConflictCallback.
        /// </summary>
        UseUnmerged,
    }

    /// <summary>
    /// Conflict resolver is given when there are multiple manually openable
    /// SavedGames. Typical resolution of multiple saves needs more knowledge
    /// of the game data stored within within these saves, and thus this
    /// package only provides the ability to manually dictate this choice.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Chooses from the specified metadata and calls
        /// <see cref="ISavedGameClient.CommitUpdate"/> with
        /// the chosen metadata. Since this may prompt additional
        /// conflict resolution, this should be the last
        /// action in the callback.
        /// </summary>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    /// <summary>
    /// Metadata of manually openable saved game. The data therein is safe to cache
    /// and store across application instances.
    /// </summary>
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Whether or not this metadata is currently open.
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename, query-able across devices.
        /// </summary>
        string Filename { get; }

        /// <summary>
        /// Gets the description, user-specifiable. This might provide
        /// context to the conflict resolver as to which metadata to
        /// write on the commit.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the cover image URL for this metadata.
        /// </summary>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total time played for this file, in a TimeSpan.
        /// </summary>
        /// <value>The total time played in this metadata.</value>
        TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the lastModifiedTimestamp this file was played, used to
        /// determine precendence for playtime conflict resolution.
        /// </summary>
        DateTime LastModifiedTimestamp { get; }
    }

    /// <summary>
    /// Saved game request status.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The request for a saved game succeeded.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The request for a saved game timed out.
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// The request for a saved game failed due to an internal error.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// The request for a saved game failed due to an authentication error.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The request for a saved game failed due to a bad input.
        /// </summary>
        BadInputError = -4,
    }

    /// <summary>
    /// The status of a UI invocation to select a saved game.
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// A saved game was successfully selected.
        /// </summary>
        SavedGameSelected = 1,

        /// <summary>
        /// The user closed the UI instead of selecting a game.
        /// </summary>
        UserClosedUI = 2,

        /// <summary>
        /// The UI was closed because an internal error occurred.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// The request timed out (for instance if no connection to the server
        /// was available).
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// The request was denied due to authentication errors.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The request was invalid in some way.
        /// </summary>
        BadInputError = -4
    }
}

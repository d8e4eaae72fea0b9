namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Only Success means the Nearby API can be used; the other members report why it cannot.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// The initialization was successful.
        /// </summary>
        Success,

        /// <summary>
        /// This client does not support the Nearby API.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// There was an internal error during initialization.
        /// </summary>
        InternalError
    }
}

/*
 * Chooses whether a read may be served from cache or must query the network.
 */
namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Events;
    using GooglePlayGames;

    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly,
    }
}

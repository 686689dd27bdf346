namespace GooglePlayGames.BasicApi
{
    
    /// <summary>
    /// ReadCacheOrNetwork is the first member, so it is the default value of 0.
    /// </summary>
    public enum DataSource
    {
        /// Specifies that quick cached data is acceptable.  Using this flag can result
        /// in quickly getting data, but it potentially means that the data is stale, not yet
        /// synchronized with the server.
        ReadCacheOrNetwork,

        /// Specifies that the client should fetch the database contents from the network, ensuring
        /// that the client receives the latest results.
        ReadNetworkOnly
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Describes the location to load data from.
    /// </summary>
    public enum DataSource {
        /// Read from cache and go to network if the data is stale.
        ReadCacheOrNetwork,
        
        /// Read only from the network. This requires a network connection.
        ReadNetworkOnly,
    }
}

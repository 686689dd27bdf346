namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener for the <code>INearbyConnectionClient.StartDiscovery</code> call.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Indicates that a remote endpoint has been discovered and is available to be connected.
        /// </summary>
        /// <param name="discoveredEndpoint">Connection information for the discovered endpoint.
        /// </param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Indicates that remote endpoint that was previously discovered is no longer available to
        /// be connected.
        /// </summary>
        /// <param name="lostEndpointId">The id of the endpoint that cannot be found anymore.
        /// </param>
        void OnEndpointLost(string lostEndpointId);
    }
}

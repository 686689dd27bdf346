namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener for <code>INearbyConnectionClient.SendConnectionRequest</code>.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Indicates that a remote endpoint has sent data to the local endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">Id of the endpoint that sent the message.</param>
        /// <param name="data">The data the remote endpoint has sent.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Indicates that a remote endpoint has disconnected from the local endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">Id of the endpoint that sent the message.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}

/*
 * Listener that receives message bytes from an endpoint with a reliability flag, and disconnect
 * notices by endpoint id.
 */
namespace GooglePlayGames.BasicApi.Nearby {
    public interface IMessageListener {
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}

// Stand-in for Fleck's IWebSocketConnectionInfo: what is known of a client of the WebSocketServer.
namespace Fleck;

internal interface IWebSocketConnectionInfo
{
    string ClientIpAddress { get; }
}

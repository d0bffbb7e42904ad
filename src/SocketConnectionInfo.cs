namespace A;
using Fleck;

internal sealed class SocketConnectionInfo
{
    internal static IWebSocketConnectionInfo Of(IWebSocketConnection connection)
    {
        return connection.ConnectionInfo;
    }
}

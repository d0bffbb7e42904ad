namespace A;

internal sealed class SocketConnectionInfo
{
    internal static IWebSocketConnectionInfo Of(CN connection)
    {
        return connection.ConnectionInfo;
    }
}

namespace A;

internal sealed class SocketConnectionInfo
{
    internal static IWebSocketConnectionInfo Of(CN a)
    {
        return a.ConnectionInfo;
    }
}

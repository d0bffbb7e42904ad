namespace A;

internal sealed class KHB
{
    internal static IWebSocketConnectionInfo AB(CN a)
    {
        return a.ConnectionInfo;
    }
}

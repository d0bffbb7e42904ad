namespace A;
using Fleck;

internal sealed class KHB
{
    internal static IWebSocketConnectionInfo AB(IWebSocketConnection a)
    {
        return a.ConnectionInfo;
    }
}

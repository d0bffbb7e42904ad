namespace A;
using Fleck;

internal sealed class LHB
{
    internal static string AB(IWebSocketConnectionInfo a)
    {
        return a.ClientIpAddress;
    }
}

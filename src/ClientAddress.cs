namespace A;
using Fleck;

internal sealed class ClientAddress
{
    internal static string Of(IWebSocketConnectionInfo info)
    {
        return info.ClientIpAddress;
    }
}

namespace A;

internal sealed class ClientAddress
{
    internal static string Of(IWebSocketConnectionInfo a)
    {
        return a.ClientIpAddress;
    }
}

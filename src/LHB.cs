namespace A;

internal sealed class LHB
{
    internal static string AB(IWebSocketConnectionInfo a)
    {
        return a.ClientIpAddress;
    }
}

// Stand-in for Fleck's IWebSocketConnectionInfo: what is known of a client of A.WN.
namespace A;

internal interface IWebSocketConnectionInfo
{
    string ClientIpAddress { get; }
}

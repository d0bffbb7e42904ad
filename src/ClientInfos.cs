namespace A;
using Fleck;
using System.Runtime.CompilerServices;

// The readable names the remote commands (src/A/PlayerWindow.RemoteCommands.cs) use on a client: Info (kept while the client lives).
internal static class ClientInfos
{
    private static readonly ConditionalWeakTable<IWebSocketConnection, ClientInfo> infos = new ConditionalWeakTable<IWebSocketConnection, ClientInfo>();

    extension(IWebSocketConnection client)
    {
        internal ClientInfo Info
        {
            get { return infos.GetValue(client, c => new ClientInfo(ClientAddress.Of(SocketConnectionInfo.Of(c)))); }
        }
    }
}

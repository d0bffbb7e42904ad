namespace A;
using System.Runtime.CompilerServices;

// The readable names the remote commands (3.Student/BG.cs) use on a client: Info (kept while the client lives) and Send.
internal static class ClientInfos
{
    private static readonly ConditionalWeakTable<CN, ClientInfo> infos = new ConditionalWeakTable<CN, ClientInfo>();

    extension(CN client)
    {
        internal ClientInfo Info
        {
            get { return infos.GetValue(client, c => new ClientInfo(ClientAddress.Of(SocketConnectionInfo.Of(c)))); }
        }

        internal void Send(string text)
        {
            client.AB(text);
        }
    }
}

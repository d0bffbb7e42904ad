namespace A;
using System.Runtime.CompilerServices;

// The readable names the remote commands (src/A/BG.RemoteCommands.cs) use on a client: Info (kept while the client lives) and Send.
internal static class ClientInfos
{
    private static readonly ConditionalWeakTable<CN, ClientInfo> infos = new ConditionalWeakTable<CN, ClientInfo>();

    extension(CN client)
    {
        internal ClientInfo Info
        {
            get { return infos.GetValue(client, c => new ClientInfo(LHB.AB(KHB.AB(c)))); }
        }

        internal void Send(string text)
        {
            client.AB(text);
        }
    }
}

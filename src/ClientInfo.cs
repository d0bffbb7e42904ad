namespace A;

// A web-remote client as the remote commands (ProcessRemoteCommand) know it: its address and how many songs it has requested.
internal sealed class ClientInfo
{
    internal string Address;

    internal int SongCount;

    internal ClientInfo(string address)
    {
        Address = address;
    }
}

namespace A;

internal sealed class SetSongRequester
{
    internal static void Run(NL song, string value)
    {
        song.Requester = value;
    }
}

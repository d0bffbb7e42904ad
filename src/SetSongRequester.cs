namespace A;

internal sealed class SetSongRequester
{
    internal static void Run(SongInfo song, string value)
    {
        song.Requester = value;
    }
}

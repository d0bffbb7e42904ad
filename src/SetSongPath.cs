namespace A;

internal sealed class SetSongPath
{
    internal static void Run(SongInfo song, string value)
    {
        song.SongPath = value;
    }
}

namespace A;

internal sealed class SetSongPath
{
    internal static void Run(NL song, string value)
    {
        song.SongPath = value;
    }
}

namespace A;

internal sealed class SetSongSinger
{
    internal static void Run(SongInfo song, string value)
    {
        song.Singer = value;
    }
}

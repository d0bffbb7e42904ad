namespace A;

internal sealed class SetSongNumber
{
    internal static void Run(SongInfo song, int value)
    {
        song.SongNum = value;
    }
}

namespace A;

internal sealed class SetSongNumber
{
    internal static void Run(NL song, int value)
    {
        song.SongNum = value;
    }
}

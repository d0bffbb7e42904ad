namespace A;

internal sealed class SetSongNumber
{
    internal static void Run(NL a, int b)
    {
        a.SongNum = b;
    }
}

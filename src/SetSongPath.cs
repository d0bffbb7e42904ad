namespace A;

internal sealed class SetSongPath
{
    internal static void Run(NL a, string b)
    {
        a.SongPath = b;
    }
}

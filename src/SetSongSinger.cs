namespace A;

internal sealed class SetSongSinger
{
    internal static void Run(NL song, string value)
    {
        song.Singer = value;
    }
}

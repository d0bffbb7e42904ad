namespace A;

internal sealed class SongLyric
{
    internal static string Of(NL song)
    {
        return song.Lyric;
    }
}

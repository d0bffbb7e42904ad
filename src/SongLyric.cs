namespace A;

internal sealed class SongLyric
{
    internal static string Of(NL a)
    {
        return a.Lyric;
    }
}

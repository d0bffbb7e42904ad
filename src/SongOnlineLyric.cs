namespace A;

internal sealed class SongOnlineLyric
{
    internal static string Of(NL song)
    {
        return song.OnlineLyric;
    }
}

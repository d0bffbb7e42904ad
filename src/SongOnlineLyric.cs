namespace A;

internal sealed class SongOnlineLyric
{
    internal static string Of(SongInfo song)
    {
        return song.OnlineLyric;
    }
}

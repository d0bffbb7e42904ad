namespace A;

internal sealed class SongLyric
{
    internal static string Of(SongInfo song)
    {
        return song.Lyric;
    }
}

namespace A;

internal sealed class SongOnlineLyric
{
    internal static string Of(NL a)
    {
        return a.OnlineLyric;
    }
}

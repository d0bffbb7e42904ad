namespace A;

internal sealed class WordTime
{
    internal static long Of(LyricWord word)
    {
        return word.Time;
    }
}
